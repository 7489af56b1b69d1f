/*
 * A PlayMaker action that reads one numbered user flag of a tile in a TileSystem and writes its
 * state to an FSM bool. OnEnter reads the flag once and finishes, unless everyFrame keeps OnUpdate
 * reading it each frame.
 */
using System;
using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
  [ActionCategory("Rotorz Tile System")]
  [Tooltip("Gets state of custom user flag for a specific tile.")]
  [HelpUrl("https://help.example/tile-actions/wiki/Action/GetTileUserFlag")]
  public class GetTileUserFlag : FsmStateAction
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

    [Tooltip("The custom user flag (1 to 16)."),
    RequiredField]
    public FsmInt flagNumber;

    [Tooltip("Repeat this action every frame.")]
    public bool everyFrame;

    [Tooltip("Indicates state of user flag."),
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
      // The int converts to an FsmInt, so by default the action reads the first flag in the
      // 1-to-16 numbering.
      flagNumber = 1;
      everyFrame = false;
      storeResult = null;
    }

    /// <summary>
    /// Called when action initialises. Gets tile user flag.
    /// </summary>
    public override void OnEnter()
    {
      DoGetValue();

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
      // The object must hold a TileSystem, because a failed cast leaves null and GetTile would
      // then throw.
      TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
      TileData tileData = tileSystem.GetTile(rowIndex.Value, columnIndex.Value);

      // The flag number is passed on unchanged in the same numbering that SetTileUserFlag uses. A
      // cell with no tile reports false.
      storeResult.Value = (tileData == null) ? false : tileData.GetUserFlag(flagNumber.Value);
    }
  }
}
