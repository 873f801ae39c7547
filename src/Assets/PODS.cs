// Data structures

// object params
public struct Params
{
	public float mass;
	public float timeStep;
	public float springConstant;
	public float dampeningConstant;
	public float initPosition_x;
	public float initPosition_y;
	public float initVelocity_x;
	public float initVelocity_y;
	
	/// <summary>
	/// Strength of the pull toward the dragged cursor per unit of distance.
	/// </summary>
	public float userForce;
}



// current object state
public struct State
{
	/// <summary>
	/// z stays 0 during simulation, since every vector feeding it has z 0.
	/// </summary>
	public UnityEngine.Vector3 position;
	public UnityEngine.Vector3 velocity;
	public UnityEngine.Vector3 acceleration;
}
