using UnityEngine;

[System.Serializable]
public class contaVoltas : MonoBehaviour {

	public bool passouAntes;
	public bool passouDepois;
	public int voltas;
	public System.DateTime inicioVolta;
	public System.DateTime[] tempos = new System.DateTime[9];

	// quando atravessa um trigger	
	public virtual void OnTriggerEnter(Collider col) {
		// se é o trigger onde se passar é para contar
		if(col.name == "antes") 
			passouAntes = true;
		// se passou no trigger logo após
		if(col.name == "depois") {
			// se essa é a segunda vez que passou depois é porque o antes foi passado novamente (completou 1 volta)
			if(passouAntes==true && passouDepois==false) {
				// soma voltas
				voltas++;
				// tempos keeps lap times for laps 1 to 9 only, at index voltas-1; later laps are
				// counted but not stored.
				inicioVolta = System.DateTime.Now;
				// guarda a data/ hora dela, ai a gente usa tudo isso quando puder pra tentar fazer um ranking
				if(voltas>=1 && voltas<=9)
					tempos[voltas-1] = inicioVolta;
			}			
			// Stays true until exit, so entering "depois" again before leaving it cannot count a
			// second lap.
			passouDepois = true;
		}
	}

	// quando o alvo deixa de rolar por cima do trigger
	public virtual void OnTriggerExit(Collider col) {
		// clássico
		if(col.name == "antes")
			passouAntes = false;
		// somente se for o segundo trigger, e repetindo o que tinha feito antes só que dessa vez nao pode contar a volta
		// e o sentido segue inverso no caso de dar ré
		if(col.name == "depois") {
			// Leaving "depois" while still inside "antes" takes the lap back, so reversing over
			// the line adds no laps.
			if(passouAntes==true && passouDepois==true) {
				voltas--;
				inicioVolta = System.DateTime.Now;
				}
			passouDepois = false;
		}
	}

	// nada tem mais o que fazer quando colide?
	public virtual void OnCollisionEnter(Collision collision) {}
	public virtual void OnCollisionExit(Collision collision) {}
}
