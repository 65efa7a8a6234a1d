using UnityEngine;

[System.Serializable]
public class MoveCar : MonoBehaviour {

	public int posicao;
	public int Carrinho_DistPonto;
	private int ponto;

	// o carro larga atrás da linha, então o último ponto alcançado é o último do caminho
	public virtual void Start () {
		ponto = pista.uboundCaminhoPista;
	}

	public virtual int getVoltas () {
		return GetComponent<contaVoltas>().voltas;
	}

	public virtual int getPonto () {
		return ponto;
	}

	// a cada passo da física: alcança o próximo ponto quando chega a 50 dele, mede a distância do ponto alcançado
	// e termina a corrida quando as voltas passam das escolhidas (a primeira passagem pela linha começa a volta 1)
	public virtual void FixedUpdate () {
		int proximo = ponto >= pista.uboundCaminhoPista ? 0 : ponto+1;
		if ( distanciaPonto(proximo) <= 50 )
			ponto = proximo;
		Carrinho_DistPonto = (int)distanciaPonto(ponto);
		if ( getVoltas() > principal.voltas )
			principal.CorridaTerminou = true;
	}

	public virtual float distanciaPonto ( int indice ) {
		pistaCaminhoPista p = pista.CaminhoPista[indice];
		return (transform.localPosition - new Vector3( p.left, 0, -p.Top )).magnitude;
	}
}
