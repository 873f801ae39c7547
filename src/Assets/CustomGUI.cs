/*
 * Shows on-screen instructions and a column of labelled text fields, and parses the fields on
 * every GUI pass into the public Params struct. PhysicsEngine copies that struct when a run
 * starts. Start fills the struct with defaults equal to the fields' initial strings. From then on
 * OnGUI overwrites each value from its text, so the text boxes decide what a run uses. Rows are
 * laid out downward from topMostPosition in steps of yOffset.
 */
using UnityEngine;


public class CustomGUI : MonoBehaviour {

	public Params parameters;

	/// <summary>
	/// Initial text of each field matches initParams, so the first OnGUI parse leaves the defaults
	/// unchanged.
	/// </summary>
	string massString = "1.0";
	string timeStepString = "0.01";
	string springConstantString = "0.1";
	string dampeningConstantString = "0.1";
	string initPositionString_x = "1.0";
	string initPositionString_y = "0.0";
	string initVelocityString_x = "0.0";
	string initVelocityString_y = "0.0";
	string userForceString = "5.0";
	
	/// <summary>
	/// Pixel layout: rows sit 20 apart starting at y 120, and the instruction lines sit above them
	/// at y 40, 60 and 80. Labels start at x 10, fields at x 100, and the y component of a pair at
	/// x 150.
	/// </summary>
	int topMostPosition = 120;
	int yOffset = 20;
	int xOffset = 50;
		

	// Use this for initialization
	void Start () {
		parameters = new Params();
		initParams();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnGUI()
	{
		
		GUI.color = Color.red;
		
		GUI.Label(new Rect(10, topMostPosition-4*yOffset, 2*xOffset, yOffset), " -- Instructions -- ");
		
		GUI.color = Color.black;
		
		GUI.Label(new Rect(10, topMostPosition-3*yOffset, 5*xOffset, yOffset), "Press space to (re)start/stop simulation");
		GUI.Label(new Rect(10, topMostPosition-2*yOffset, 7*xOffset, yOffset), "Click and drag bead to apply additional force");

		
		GUI.color = Color.red;
		
		GUI.Label(new Rect(10, topMostPosition, 2*xOffset, yOffset), "Bead on a Wire");
		GUI.color = Color.black;
		
		
		
		GUI.Label(new Rect(10, topMostPosition+yOffset, xOffset, yOffset), "Mass");
		massString = GUI.TextField(new Rect(2*xOffset, topMostPosition+yOffset, xOffset, yOffset), massString, 25);
		// float.TryParse writes 0 when the text is not a number, so an empty mass box gives mass 0
		// until valid text is typed; this repeats on every GUI event.
		float.TryParse(massString, out parameters.mass);
		
		GUI.Label(new Rect(10, topMostPosition+2*yOffset, xOffset, yOffset), "Step");
		timeStepString = GUI.TextField(new Rect(2*xOffset, topMostPosition+2*yOffset, xOffset, yOffset), timeStepString, 25);
		float.TryParse(timeStepString, out parameters.timeStep);
		
		GUI.Label(new Rect(10, topMostPosition+3*yOffset, 2*xOffset, yOffset), "Initial Position");
		initPositionString_x = GUI.TextField(new Rect(2*xOffset, topMostPosition+3*yOffset, xOffset, yOffset), initPositionString_x, 25);
		float.TryParse(initPositionString_x, out parameters.initPosition_x);
		initPositionString_y = GUI.TextField(new Rect(3*xOffset, topMostPosition+3*yOffset, xOffset, yOffset), initPositionString_y, 25);
		float.TryParse(initPositionString_y, out parameters.initPosition_y);
		
		GUI.Label(new Rect(10, topMostPosition+4*yOffset, 2*xOffset, yOffset), "Initial Velocity");
		initVelocityString_x = GUI.TextField(new Rect(2*xOffset, topMostPosition+4*yOffset, xOffset, yOffset), initVelocityString_x, 25);
		float.TryParse(initVelocityString_x, out parameters.initVelocity_x);
		initVelocityString_y = GUI.TextField(new Rect(3*xOffset, topMostPosition+4*yOffset, xOffset, yOffset), initVelocityString_y, 25);
		float.TryParse(initVelocityString_y, out parameters.initVelocity_y);
		
		GUI.Label(new Rect(10, topMostPosition+5*yOffset, 2*xOffset, yOffset), "Spring Constant");
		springConstantString = GUI.TextField(new Rect(2*xOffset, topMostPosition+5*yOffset, xOffset, yOffset), springConstantString, 25);
		float.TryParse(springConstantString, out parameters.springConstant);
		
		GUI.Label(new Rect(10, topMostPosition+6*yOffset, 2*xOffset, yOffset), "Dampening Constant");
		dampeningConstantString = GUI.TextField(new Rect(2*xOffset, topMostPosition+6*yOffset, xOffset, yOffset), dampeningConstantString, 25);
		float.TryParse(dampeningConstantString, out parameters.dampeningConstant);
		
		GUI.Label(new Rect(10, topMostPosition+7*yOffset, 2*xOffset, yOffset), "Force Constant");
		// This value scales the pull toward the dragged cursor in PhysicsEngine.setUserForce.
		userForceString = GUI.TextField(new Rect(2*xOffset, topMostPosition+7*yOffset, xOffset, yOffset), userForceString, 25);
		float.TryParse(userForceString, out parameters.userForce);
		
		
	}


	/// <summary>
	/// Defaults that match the text fields' initial strings; only Start calls this.
	/// </summary>
	void initParams()
	{
		parameters.mass = 1.0f;
		parameters.timeStep = 0.01f;
		parameters.springConstant = 0.1f;
		parameters.dampeningConstant = 0.1f;
		parameters.initPosition_x = 1.0f;
		parameters.initPosition_y = 0.0f;
		parameters.initVelocity_x = 0.0f;
		parameters.initVelocity_y = 0.0f;
		parameters.userForce = 5.0f;
		
	}
}
