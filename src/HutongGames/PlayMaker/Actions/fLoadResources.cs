/*
 * Loads a level text asset from Resources, parses it with TxtParser and logs the first three
 * fields of each parsed line. The level number picks the asset path. The asset is unloaded right
 * after parsing, and a failed load or a failed parse logs an error and returns.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Load resources (this is for the refactored level creation pipeline)")]
	public class fLoadResources : FsmStateAction {
	
		public int _whichLevel = 0;
		
		public override void OnEnter()
		{

			TxtParser parser = new TxtParser ();

			// Path used for level 0.
			string filePath = "Test/L1";
			switch (_whichLevel){
			case 0:
				filePath = "Test/L1";
				break;
			default:
				Debug.LogError("fLoadResources: invalid level");
				break;
				
			}



		    Object obj = Resources.Load(filePath);
		    if (null == obj)
		    {
		        Debug.LogError("GameplayController: Resource.Load() failed");
		        return;
		    }
			
		    // Parses the asset's ToString text before UnloadAsset runs, so the object is still
		    // loaded while it is read.
		    TxtParser.ERROR_CODE error = parser.Parse(obj.ToString(), 0, 3, ",", "#");
			Resources.UnloadAsset(obj);
		    if (error != TxtParser.ERROR_CODE.SUCCESS)
		    {
				Debug.LogError("GameplayController: parse fail: " + error.ToString());
		        return;
		    }
		
		    for (int r = 0; r < parser.formattedData.Count; r++)
		    {
				// Each entry is cast to LineEntry, so every item in formattedData must be one; its
				// first three attribute strings are taken as x, y and z.
				string lineX = ((TxtParser.LineEntry)parser.formattedData[r]).attribStrings[0];
				string lineY = ((TxtParser.LineEntry)parser.formattedData[r]).attribStrings[1];
				string lineZ = ((TxtParser.LineEntry)parser.formattedData[r]).attribStrings[2];

				Debug.Log(lineX);
				Debug.Log(lineY);
				Debug.Log(lineZ);

		    }
		
		}
		
		public override void OnUpdate()
		{
		 
		}
		public override void OnExit()
	     {
		 
		}
		
	}
}
