using UnityEngine;
using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
	[ActionCategory("Schemata")]
	[Tooltip("I forgot to comment on this FSM action")]
    public class fChangeState : FsmStateAction
    {

		[RequiredField]
		[ObjectType(typeof(TileSystem))]
		[Tooltip("The tile system component.")]
		public FsmObject tileSystemComponent;
		
		[ObjectType(typeof(Brush))]
		[Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
		public FsmObject brush;
		
		[ObjectType(typeof(Brush))]
		[Tooltip("sebrush")]
		public FsmObject brushse;
		
		[RequiredField]
		[Tooltip("Zero-based row of tile to paint.")]
		public FsmInt rowIndex;
		
		[RequiredField]
		[Tooltip("Zero-based column of tile to paint.")]
		public FsmInt columnIndex;


  

		/// <summary>
		/// Returns true when at least one of the brushtype cells from col onward holds a tile.
		/// </summary>
		bool checkoccupied(int row , int col, int brushtype){

			TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
			for(int i = 0 ; i < brushtype ; i ++){
				TileData t = tileSystem.GetTile(row, col + i);
				
				if(t != null){
					return true;
				}
			}
			
			return false;
			
		}

		/// <summary>
		/// True when a note brushtype cells wide would run past the grid. For example, 1919 + 2 =
		/// 1921 &gt; 1920.
		/// </summary>
		bool checkendofmap(int col, int brushtype){
			if(fnotecontainer.numberofcolumn < (col + brushtype)){
				return true;
			}
			return false;
		}
		public override void OnEnter()
		{
			Brush brush = this.brush.Value as Brush;
			Brush brushse = this.brushse.Value as Brush;
			bool occupied = false;

			

			TileSystem tileSystem = tileSystemComponent.Value as TileSystem;

			// Acts only if a tile sits at the clicked column or the one after it. The width of 2
			// matches an eighth note.
			occupied = checkoccupied(rowIndex.Value , columnIndex.Value, 2);
			if(occupied == true){

				// The toggle happens only on the frame the mouse button is released on a note.
				if(Input.GetMouseButtonUp(0) && fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].fill){

					// Tile rows map to GridInfo rows one lower (tile row N uses GridInfo row N -
					// 1).
					int mystate = fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo.state; //0 = inactive
					// startcol is the note's start column, so repainting starts at the note's first
					// cell, not at the clicked one.
					int startcol = fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo.columnnum;
					//when user click and the tile is currently inactive...
					if(mystate == 0)
					{ 
						//it will make whole note selected.
						brushse.Paint(tileSystem, rowIndex.Value , startcol , 0);
						brushse.Paint(tileSystem, rowIndex.Value , startcol + 1, 0);
						//this part remove the iteminitalised then ensure all of them are at the same place.
						fnotecontainer.Rowninfo[rowIndex.Value-1].Remove(fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo);
						for(int i = 0 ;i < 2 ; i ++){
							// Cells filled by PushNoteToContainer share one noteinfo, so both
							// writes reach the same object.
							fnotecontainer.GridInfo[rowIndex.Value - 1][startcol + i].Mnoteinfo.state = 1;
						}
						fnotecontainer.Rowninfo[rowIndex.Value-1].Add(fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo);

					}
					//when user click and the tile is currently active...
					else if(mystate == 1){ 
						//it will make whole note unselected.
						if(brush != null){
							brush.Paint(tileSystem, rowIndex.Value , startcol , 0);
							brush.Paint(tileSystem, rowIndex.Value , startcol + 1, 0);
						}
						else{
							tileSystem.EraseTile(rowIndex.Value , startcol);
							tileSystem.EraseTile(rowIndex.Value , startcol + 1);
						}
						fnotecontainer.Rowninfo[rowIndex.Value-1].Remove(fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo);
						for(int i = 0 ;i < 2 ; i ++){
							fnotecontainer.GridInfo[rowIndex.Value - 1][startcol + i].Mnoteinfo.state = 0;
						}
						fnotecontainer.Rowninfo[rowIndex.Value-1].Add(fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo);
					}
				}

			}
			Finish();
		}
	

		public override void OnUpdate()
		{
		

		}

		public override void OnExit()
		{

        }
    }
}
