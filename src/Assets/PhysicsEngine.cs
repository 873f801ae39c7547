/*
 * Simulates a bead held on a unit circle in the x-y plane, started and stopped with space.
 * Starting copies Params from the object tagged gui, resets the state and opens the output files.
 * Each fixed step then computes a constraint multiplier lambda that keeps the bead on the circle
 * and integrates the resulting acceleration. It also logs position and velocity and moves the
 * object tagged sphere. Stopping, or destroying the object while running, closes the files.
 */
using UnityEngine;

using System.IO;

[RequireComponent( typeof(SphereCollider) )]
public class PhysicsEngine : MonoBehaviour {

	Params parameters;

	Vector3 gravity; // 2D, in x-y plane
	Vector3 gravityForce;
	Vector3 userForce;
	
	public State state;
	
	
	public StreamWriter velocityFile;
	public StreamWriter posFile;
	public StreamWriter logFile;
	
	string velFileName;
	string posFileName;
	
	bool simulationStopped = true; // press space to (re)start simulation
	bool startStopPressed; // read each frame, taken by the next fixed step

	// Use this for initialization
	void Start () {
		gravity = new Vector3(0.0f, -9.81f, 0.0f);

		gravityForce = new Vector3();	
		userForce = new Vector3();
		
		state = new State();
		
	}
	
	// Initialize simulation based on parameters selected 
	void init()
	{
		// this line is very wasteful but i want to put initialization code here
		parameters = GameObject.FindGameObjectWithTag("gui").GetComponent<CustomGUI>().parameters; 
		// simulation code
		gravityForce = gravity * parameters.mass;
		state.position = new Vector3(parameters.initPosition_x, parameters.initPosition_y, 0);
		state.velocity = new Vector3(parameters.initVelocity_x, parameters.initVelocity_y, 0);
		setupFiles();
	}
	

	void Update () {
		// Presses are caught once per rendered frame and handed to FixedUpdate, which may run zero
		// or several times in a frame.
		if(Input.GetButtonDown("Jump"))
			startStopPressed = true;
	}

	void FixedUpdate () {
	
		if(startStopPressed)
		{
			startStopPressed = false;
			// Only a switch to running calls init, so each restart reloads the parameters and
			// resets the state.
			simulationStopped = !simulationStopped;
			if(!simulationStopped)
				init();
			else
			{
				velocityFile.Close();
				posFile.Close();
				logFile.Close();
			}
		}
	
		
	        // Update physics
        if (simulationStopped)
            return;
        
		stepForward();
    }
	
	
	void stepForward()
	{
		setUserForce();
	
		Vector3 normal = computeNormal();
		Vector3 normalDerivative = computeNormalDerivate();
		float lambda = computeLambdaWithFeedback(normal, normalDerivative);
			
		
		// For mass 1 hanging at rest at (0,-1), lambda is -9.81, so lambda*normal is (0,9.81) and
		// cancels gravity.
		Vector3 acceleration =  (gravityForce + userForce + lambda *normal)/parameters.mass;
		updatePosition(acceleration);
		posFile.WriteLine(state.position.x + " " + state.position.y);
		velocityFile.WriteLine(state.velocity.x + " " + state.velocity.y);
		
		// move bead on screen
		GameObject.FindGameObjectWithTag("sphere").transform.position = state.position;
	}
	
	
	void setUserForce()
	{
		// check if mouse button is being pressed
		if(! GameObject.FindGameObjectWithTag("sphere").GetComponent<UserInteraction>().mousePressed)
		{
			userForce = new Vector3(0.0f, 0.0f, 0.0f);
			return;
		}
		
		// else apply user force
		Vector3 cursorPosition = GameObject.FindGameObjectWithTag("sphere").GetComponent<UserInteraction>().cursorPosition;
		
		// The pull grows with distance: userForce 5, cursor at (1,1) and bead at (1,0) give (0,5).
		userForce =  parameters.userForce * (cursorPosition - state.position);
		userForce.z = 0.0f; // only in 2D
		
	}
	

	void updatePosition(Vector3 legalAcceleration)
	{
		state.acceleration = legalAcceleration;
		state.velocity = state.velocity + legalAcceleration*parameters.timeStep;
		
		float tmpPos_x = state.velocity.x * parameters.timeStep;
		float tmpPos_y = state.velocity.y * parameters.timeStep;
		print(tmpPos_y);
		float tmpPos_z = state.velocity.z * parameters.timeStep;
		
		Vector3 tmpPos = new Vector3(tmpPos_x, 1.02f, tmpPos_z);
		print(tmpPos);
		// Position uses the already updated velocity, which makes this semi-implicit Euler.
		state.position = state.position + state.velocity*parameters.timeStep;
	
	}
	
	Vector3 computeNormal()
	{
		return state.position.normalized;	
	}
	/// <summary>
	/// Time derivative of position/|position|: the velocity minus its radial part, divided by
	/// |position|.
	/// </summary>
	Vector3 computeNormalDerivate()
	{
		float tmpCoef = Vector3.Dot(state.position, state.velocity) / Vector3.Dot(state.position, state.position);
		Vector3 tmp = state.velocity - tmpCoef * state.position;
		return tmp / Mathf.Sqrt(Vector3.Dot(state.position, state.position));
	}
	
	/// <summary>
	/// Solves for lambda so that n·a + ṅ·v, the second time derivative of |x|-1, equals -k(|x|-1) -
	/// d(n·v). Any drift off the circle then acts like a damped spring pulling back toward it.
	/// </summary>
	float computeLambdaWithFeedback(Vector3 normal, Vector3 normalDerivative)
	{
		// compute feedback terms
		float normalDerivativeProduct = - parameters.mass * Vector3.Dot(normalDerivative, state.velocity);
		
		// For example, mass 1, k 0.1 and |x| 1.1 give -0.01, pulling the bead inward.
		float springEnergy =  -parameters.mass * parameters.springConstant * (state.position.magnitude - 1);
		
		float dampeningEnergy = - parameters.mass * parameters.dampeningConstant * Vector3.Dot(normal, state.velocity);
		
		// Cancels the normal component of the applied forces, so at rest at (1,0) under gravity
		// lambda is 0.
		float externalForceProjection = - Vector3.Dot(normal, (gravityForce + userForce) );
		
		return (normalDerivativeProduct + springEnergy + dampeningEnergy + externalForceProjection ) / (Vector3.Dot(normal, normal));
	}
	
	
	void OnDestroy()
	{
		// The files are open only while running; a stop has already closed them.
		if(!simulationStopped)
		{
			velocityFile.Close();
			posFile.Close();
			logFile.Close();
		}
	}
	
	void setupFiles()
	{
		// Names are stamped to the second. The log is opened for appending and gains a header on
		// each run.
		string formattedDate = string.Format("{0:MM-dd_hh-mm-ss-tt}", System.DateTime.Now);
		
		velFileName = "results/beadVelocity-" + formattedDate + ".txt";
		posFileName = "results/beadTrajectory-" + formattedDate + ".txt";
		Directory.CreateDirectory("results");
		
		velocityFile = new StreamWriter(velFileName);
		posFile = new StreamWriter(posFileName);
		logFile = new StreamWriter("results/log.txt", true);
		
		logFile.WriteLine("***************************Starting Simulation**********************************************");
		logFile.WriteLine("Parameters : ");
		logFile.WriteLine("mass " + parameters.mass);
		logFile.WriteLine("Spring constant " + parameters.springConstant);
		logFile.WriteLine("Dampening Constant " + parameters.dampeningConstant);
		logFile.WriteLine("Time Step " + parameters.timeStep);
		
	}
}
