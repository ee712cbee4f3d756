/*
 * Moves and fires two legacy ParticleEmitter effects; setDisparaParticulas clears both emitters
 * before emitting again.
 */
using UnityEngine;


public class pelotaParticulas : MonoBehaviour
{
	public ParticleEmitter particula1;
    public ParticleEmitter particula2;
	
	
	public pelotaParticulas()
	{
		
	}


	private void Start()
	{
		
	}
	
	
	private void Update()
	{
	
	}
	
	
	public void setPosicionar(Vector3 pos)
	{
		// Only particula1 is moved; particula2 keeps its own position.
		particula1.transform.position = pos;
	}
	
	
	public void setDisparaParticulas(bool b)
	{
		particula1.ClearParticles();
		
		particula2.ClearParticles();
		
		particula1.Emit();
		
		particula2.Emit();
	}	
}
