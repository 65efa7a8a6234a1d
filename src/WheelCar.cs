using UnityEngine;

[System.Serializable]
public class WheelCar : MonoBehaviour {

	public WheelCollider rearWheel1, rearWheel2, frontWheel1, frontWheel2 ;
	public Transform wheelFL, wheelFR, wheelRL, wheelRR ;
	
	// Use this for initialization
	public virtual void Start () {
	}

	// Update is called once per frame
	public virtual void Update () {
		// roda dianteiras, calcula a rotação baseado no rpm, multiplica por 6 (RPM -> RPS) e por Time.delta (a roda gira por determinado tempo).
		wheelFR.Rotate( frontWheel1.rpm*6*Time.deltaTime, 0, 0 );
		// rpm*6 is degrees per second (360/60). At 100 rpm and deltaTime 0.02 the model turns 12
		// degrees.
		wheelFL.Rotate( frontWheel2.rpm*6*Time.deltaTime, 0, 0 );

		// calcula rpm medio, cada roda seria pra ser quase igual a outra (rigidbody calcula valores médios)
		float rpm = ( rearWheel1.rpm+rearWheel2.rpm )/2f;
		// multiplica a velocidade em rpm pela velocidade em rotações por segundo e pelo tempo dessa velocidade
		float rot = rpm*6f*Time.deltaTime;
		// roda a roda
		wheelRR.Rotate( rot, 0, 0 );
		wheelRL.Rotate( rot, 0, 0 );

	}
	public virtual void FixedUpdate(){	
		testaTodasNoChao();
	}


	// quando alguma roda está no chao, empurra o carro para baixo
	public virtual void testaTodasNoChao() {
		// One grounded wheel is enough. The force grows with speed: at 10 m/s it is 20000 N along
		// the car's own down axis.
		if ( testaEhChao( rearWheel1 ) ||
			 testaEhChao( rearWheel2 ) ||
			 testaEhChao( frontWheel1 ) ||
			 testaEhChao( frontWheel2 ) )
		GetComponent<Rigidbody>().AddForce( -transform.up*GetComponent<Rigidbody>().velocity.magnitude*2000 );
	}

	// para cada roda, testa se ela toca em algum lugar do mundo, nesse caso uma roda so precisa estar colidindo o alvo.
	public virtual bool testaEhChao( WheelCollider wheel ) {
		WheelHit hit = new WheelHit();
		// Only the bool result is used. The filled hit is ignored.
		return wheel.GetGroundHit( out hit )==true;
	}
}
