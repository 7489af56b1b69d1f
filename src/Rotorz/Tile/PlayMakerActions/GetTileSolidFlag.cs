/*
 * A PlayMaker action that reads whether one tile in a TileSystem is flagged solid and writes the
 * answer to an FSM bool. It reads once on entry and finishes, or repeats the read through OnUpdate
 * each frame when everyFrame is set.
 */
using System;
using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
  [ActionCategory("Rotorz Tile System")]
  [Tooltip("Gets solid flag of a specific tile.")]
  [HelpUrl("https://help.example/tile-actions/wiki/Action/GetTileSolidFlag")]
  public class GetTileSolidFlag : FsmStateAction
  {
    [Tooltip("The tile system component."),
    RequiredField, ObjectType(typeof(TileSystem))]
    public FsmObject tileSystemComponent;

    [Tooltip("Zero-based row of tile."),
    RequiredField]
    public FsmInt rowIndex;

    [Tooltip("Zero-based column of tile."),
    RequiredField]
    public FsmInt columnIndex;

    [Tooltip("Repeat this action every frame.")]
    public bool everyFrame;

    [Tooltip("Indicates if tile has been flagged as solid."),
    UIHint(UIHint.Variable), RequiredField]
    public FsmBool storeResult;

    /// <summary>
    /// Resets values to their default.
    /// </summary>
    public override void Reset()
    {
      tileSystemComponent = null;
      rowIndex = null;
      columnIndex = null;
      everyFrame = false;
      storeResult = null;
    }

    /// <summary>
    /// Called when action initialises. Gets tile solid flag.
    /// </summary>
    public override void OnEnter()
    {
      DoGetValue();

      // Without everyFrame the action finishes right away, and OnUpdate never runs.
      if (!everyFrame)
      {
        Finish();
      }
    }

    /// <summary>
    /// Perform periodic update.
    /// </summary>
    public override void OnUpdate()
    {
      DoGetValue();
    }

    /// <summary>
    /// Gets value.
    /// </summary>
    void DoGetValue()
    {
      // The object must be a TileSystem, because a failed cast leaves null and GetTile would then
      // throw.
      TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
      TileData tileData = tileSystem.GetTile(rowIndex.Value, columnIndex.Value);

      // A null tile is stored as false, so a cell that holds no tile reads as not solid instead of
      // throwing.
      storeResult.Value = (tileData == null) ? false : tileData.SolidFlag;
    }
  }
}
