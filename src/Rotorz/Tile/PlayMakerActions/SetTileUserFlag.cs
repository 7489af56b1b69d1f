using System;
using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
  [ActionCategory("Rotorz Tile System")]
  [Tooltip("Sets the state of a custom user flag.")]
  [HelpUrl("https://help.example/tile-actions/wiki/Action/SetTileUserFlag")]
  public class SetTileUserFlag : FsmStateAction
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

    [Tooltip("Indicates if flag should be set or unset.")]
    public FsmBool setFlag;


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
      // Defaults to the first user flag, matching GetTileUserFlag.
      flagNumber = 1;
      setFlag = null;
      everyFrame = false;
    }

    /// <summary>
    /// Called when action initialises. Sets tile user flag.
    /// </summary>
    public override void OnEnter()
    {
      // With everyFrame the flag is applied again each frame until the state exits; otherwise it
      // is set once.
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

      // The flag number is passed as given, in the same numbering GetTileUserFlag reads, so a pair
      // of actions agree on which flag they mean. An empty cell has no flags to set.
      if (tileData != null)
      {
        tileData.SetUserFlag(flagNumber.Value, setFlag.Value);
      }
    }
  }
}
