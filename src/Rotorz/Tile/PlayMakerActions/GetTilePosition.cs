/*
 * A PlayMaker action that looks up one tile's position in a TileSystem and stores it in an FSM
 * vector variable. OnEnter reads the position once and finishes, unless everyFrame is set. When it
 * is set, OnUpdate repeats the read each frame, so the variable follows changes to the tile system
 * or the row and column inputs. The space field chooses between world and local coordinates.
 */
using System;
using HutongGames.PlayMaker;

namespace Rotorz.Tile.PlayMakerActions
{
  [ActionCategory("Rotorz Tile System")]
  [HelpUrl("https://help.example/tile-actions/wiki/Action/GetTilePosition")]
  [Tooltip("Gets position of a tile in local space (of tile system) or world space.")]
  public class GetTilePosition : FsmStateAction
  {
    [ObjectType(typeof(TileSystem)), Tooltip("The tile system component."), RequiredField]
    public FsmObject tileSystemComponent;

    [Tooltip("Zero-based row of tile."),
    RequiredField]
    public FsmInt rowIndex;

    [Tooltip("Zero-based column of tile."),
    RequiredField]
    public FsmInt columnIndex;

    [RequiredField]
    public Space space;

    [Tooltip("Indicates part of tile to retrieve position from.")]
    public PositionFrom positionFrom;

    [Tooltip("Repeat this action every frame.")]
    public bool everyFrame;

    [Tooltip("Position of tile."),
    UIHint(UIHint.Variable), RequiredField]
    public FsmVector3 position;

    /// <summary>
    /// Resets values to their default.
    /// </summary>
    public override void Reset()
    {
      tileSystemComponent = null;
      rowIndex = null;
      columnIndex = null;
      // By default the action reads once, in world space, from the tile centre.
      space = Space.World;
      positionFrom = PositionFrom.Center;
      everyFrame = false;
      position = null;
    }

    /// <summary>
    /// Called when action initialises. Gets tile position.
    /// </summary>
    public override void OnEnter()
    {
      DoGetValue();

      // Once the action has finished, it gets no more OnUpdate calls, so only everyFrame keeps the
      // value refreshed.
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
      // The as cast gives null when the object is not a TileSystem, and the call below then
      // throws, so the object must be a TileSystem.
      TileSystem tileSystem = tileSystemComponent.Value as TileSystem;

      // Any space other than World takes the local path. The boolean asks for the tile centre only
      // when positionFrom is Center.
      position.Value = (space == Space.World) ?
          tileSystem.WorldPositionFromTileIndex(rowIndex.Value, columnIndex.Value, (positionFrom == PositionFrom.Center)) :
          tileSystem.LocalPositionFromTileIndex(rowIndex.Value, columnIndex.Value, (positionFrom == PositionFrom.Center));
    }
  }
}
