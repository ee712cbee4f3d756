/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;


public class AIPlayer : MonoBehaviour
{
	public AIPlayer()
	{
		
	}


	private void Start()
	{
		
	}
	
	
	private void Update()
	{
		
	}
}
