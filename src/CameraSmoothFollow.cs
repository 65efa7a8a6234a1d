using UnityEngine;

[System.Serializable]
public class CameraSmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance;

	// a cada quadro anda parte do caminho até o ponto distance atrás do alvo, mantendo a própria altura
	public virtual void LateUpdate () {
		Vector3 alvo = target.position - target.forward*distance;
		alvo.y = transform.position.y;
		transform.position += (alvo - transform.position)*(3f*Time.deltaTime);
	}
}
