using UnityEngine;
using System;
using System.Collections.Generic;

using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
	[ActionCategory("Schemata")]
    [Tooltip("show at what col is the user currently pressing. ")]
    public class fphantomnotedisplay : FsmStateAction
    {
		[RequiredField]
		[ObjectType(typeof(TileSystem))]
		[Tooltip("The tile system component.")]
		public FsmObject tileSystemComponent;
		
		[ObjectType(typeof(Brush))]
		[Tooltip("Used to grey out the tiles that won't be used.")]
		public FsmObject brush;
		
		[RequiredField]
		[Tooltip("Zero-based row of tile to paint.")]
		public int rowIndex;
		
		[RequiredField]
		[Tooltip("Line Bar")]
		public FsmGameObject linecursor;
		
		[RequiredField]
		[Tooltip("First Column")]
		public FsmInt FirstColumn;

		[RequiredField]
		[Tooltip("Last Column")]
		public FsmInt LastColumn;

		// The columns this preview painted, the only ones OnExit erases.
		private List<int> painted = new List<int>();

		public override void OnEnter()
		{
            // The cursor's local x has two units per column, so x = 3.2 gives ceil(1.6) = 2. The
            // column at press time is kept in FirstColumn.
            FirstColumn.Value = (int)(Math.Ceiling(linecursor.Value.transform.localPosition.x / 2f));


		}

		public override void OnUpdate()
		{
			TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
			
			Brush brush = this.brush.Value as Brush;

            int x = (int)(Math.Ceiling(linecursor.Value.transform.localPosition.x / 2f));

			if (brush != null && tileSystem.GetTile(rowIndex, x) == null)
			{
				// Paints the empty column under the cursor as a preview, leaving notes as they are.
				brush.Paint(tileSystem, rowIndex, x, int.MinValue);	
                tileSystem.RefreshSurroundingTiles(rowIndex, x);
                painted.Add(x);
			}
            LastColumn.Value = x;

           


		}

		/// <summary>
		/// Erases every column the preview painted, wherever the cursor went.
		/// </summary>
		public override void OnExit()
		{

			TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
            foreach (int i in painted)
            {
                tileSystem.EraseTile(rowIndex, i);
                tileSystem.RefreshSurroundingTiles(rowIndex, i);
            }
            painted.Clear();

		}
    }
}
