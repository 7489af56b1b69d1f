using System;
using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
  [ActionCategory("Rotorz Tile System")]
  [Tooltip("Sets the solid flag of a specific tile.")]
  [HelpUrl("https://help.example/tile-actions/wiki/Action/SetTileSolidFlag")]
  public class SetTileSolidFlag : FsmStateAction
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

    [Tooltip("Indicates if solid flag should be set or unset.")]
    public FsmBool setSolid;

    [Tooltip("Repeat this action every frame.")]
    public bool everyFrame;

    /// <summary>
    /// Resets values to their default.
    /// </summary>
    public override void Reset()
    {
      tileSystemComponent = null;
      rowIndex = null;
      columnIndex = null;
      setSolid = null;
      everyFrame = false;
    }

    /// <summary>
    /// Called when action initialises. Sets tile solid flag.
    /// </summary>
    public override void OnEnter()
    {
      // With everyFrame the flag is written again each frame, overriding any other change to it
      // until the state exits.
      DoSetValue();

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
      DoSetValue();
    }

    /// <summary>
    /// Sets value.
    /// </summary>
    void DoSetValue()
    {
      TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
      TileData tileData = tileSystem.GetTile(rowIndex.Value, columnIndex.Value);

      // Writes through the TileData reference that GetTile returns, so the flag changes on the
      // tile itself rather than on a copy held by this action; an empty cell has no flag to set.
      if (tileData != null)
      {
        tileData.SolidFlag = setSolid.Value;
      }
    }
  }
}
