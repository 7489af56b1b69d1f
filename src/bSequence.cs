/*
 * Spawns note sprites from per-lane note lists when the global audio time reaches each note's
 * spawn time. InitSequence must run before Update, because it fills mList from GlobalData and
 * creates the swipe table. For each due note, Update takes a pooled sprite, styles and places it
 * for its lane, and wraps it in a GameData record. That record is appended to
 * GlobalData.g_melodyNotes and followed by StoreExportData. Notes sharing a swipe ID are chained
 * through prevObj, which links neighbouring notes with swipeObj, attachedToObj and prevData.
 */
using UnityEngine;
using System.Collections.Generic;
using Schemata;

public class bSequence : MonoBehaviour
{
	/// <summary>
	/// Z tilt in degrees for each lane, read with the lane index. There are seven entries,
	/// symmetric around 0 in the middle.
	/// </summary>
	private float[] rotation = {-21f, -14f, -7f, 0f, 7f, 14f, 21f};
	/// <summary>
	/// Keyed by swipe ID. Each entry holds the head (the latest chained note record) and its lane.
	/// </summary>
	private Dictionary<int, PreviousObject> prevObj; // for swipes
	
	/// <summary>
	/// Per-lane note lists filled by InitSequence. Update reads only index 0 of each.
	/// </summary>
	private List<List<Note>> mList;
	
	/// <summary>
	/// Gives each spawned sprite a distinct numeric name.
	/// </summary>
	private int counter;
	
	public void InitSequence()
	{
		GlobalData.GetDataList(ref mList);
		prevObj = new Dictionary<int, PreviousObject>(GlobalData.max_swipe); 
	}
	
	public void ClearSequence()
	{
		prevObj.Clear();
	}
	
	/// <summary>
	/// Resetting only empties the swipe table; mList is left as it is.
	/// </summary>
	public void ResetSequence()
	{
		ClearSequence();
	}
	
	// Use this for initialization
	void Start()	
	{

	}

	// Update is called once per frame
	void Update()	
	{
		if(!GlobalData.CanRunUpdate())
			return;
		
		for(int i = 0; i < GlobalData.LaneNum; ++i)
		{
			// Only the head note is examined, so at most one note per lane spawns per frame.
			if(mList[i].Count > 0)
			{
				float currAudioTime = GlobalData.g_currAudioTime;
				if(currAudioTime >= mList[i][0].mSpawnTime)
				{
					short returnIndex = 0;
					//get a pooled prefab
					UISprite sprite_temp = null;
					// Takes a sprite from the shared pool, and returnIndex is stored as poolIndex.
					// With no sprite available, the lane is skipped and the same note is tried
					// again next frame.
					GlobalData.GetObject(out sprite_temp, out returnIndex, true);
					if(sprite_temp == null)
					{
						continue;	
					}
					
					UISprite prefabObj = null;
					// Prefab index 1 is used for beat notes and 0 otherwise. Only its sprite name
					// and pivot are copied onto the pooled sprite.
					GlobalData.GetSpawnObj(((mList[i][0].isBeatNote) ? 1 : 0), ref prefabObj);
					
					//-----------tween alpha stuff----------
					TweenColor tween_temp = sprite_temp.gameObject.GetComponent<TweenColor>();
					// A tween left on the pooled sprite is disabled and played again from its
					// start; a sprite without one gets a new one.
					if(tween_temp)
					{
						tween_temp.enabled = false;
					}
					TweenColor tween_new = tween_temp ? tween_temp : sprite_temp.gameObject.AddComponent<TweenColor>();
					if(tween_new)
					{
						tween_new.enabled = true;
						tween_new.from = Color.gray;
						tween_new.to = GlobalData.GetColor(i);
						tween_new.duration = 0.1f;
						tween_new.PlayForward();
						tween_new.ResetToBeginning();
					}
					//--------------------------------------
					
					//---------move the prefab to this position---------------
					sprite_temp.transform.parent = GlobalData.GetParentTransform(i);
					sprite_temp.spriteName = prefabObj.spriteName;
					
					//----rotate tile----
					sprite_temp.transform.Rotate(0.0f, 0.0f, rotation[i]);
					//-------------------
					
					sprite_temp.transform.localPosition = GlobalData.GetSpawnLocation_Local(i);
					
					// The lane colour is also the tween's end colour. The layer comes from the
					// lane, matching the parent set above.
					sprite_temp.color = GlobalData.GetColor(i);
					sprite_temp.MakePixelPerfect();
					sprite_temp.gameObject.layer = GlobalData.GetParentLayerValue(i);
					sprite_temp.pivot = prefabObj.pivot;
	
					//name
					string name_temp = string.Empty;
					// Appending an int to an empty string gives its decimal text, so the fifth
					// spawn is named "4".
					name_temp += counter++;
					sprite_temp.name = name_temp;
					
					//sequence
					GlobalData.GameData spawnedObj = new GlobalData.GameData();
	
					//data
					spawnedObj.gameObj = sprite_temp;
					spawnedObj.endTime = mList[i][0].mEndTime;
					spawnedObj.startTime = mList[i][0].mStartTime;
					spawnedObj.spawnTime = mList[i][0].mSpawnTime;
					spawnedObj.poolIndex = returnIndex;
					spawnedObj.isBeatNote = mList[i][0].isBeatNote;
					
					// for swiping
					spawnedObj.swipeID = mList[i][0].mSwipeID;
					spawnedObj.swipeObj = null;
					spawnedObj.attachedToObj = null;
					
					// Starts at the spawn position in world space.
					spawnedObj.lastKilledPosition = sprite_temp.transform.position;
					
					//for z-diff
					spawnedObj.prevData = null;
					spawnedObj.prevLane = GlobalData.NON_SWIPE;
					
					// Swipe notes get a LineRenderer that uses the beat-note prefab's line
					// material and a width of g_lineRendererThickness at both ends.
					if(spawnedObj.swipeID != GlobalData.NON_SWIPE)
					{
						int sID = spawnedObj.swipeID;

						LineRenderer line = sprite_temp.gameObject.AddComponent<LineRenderer>();
						UISprite lr_spr = null;
						GlobalData.GetSpawnObj(1, ref lr_spr);

						line.material = lr_spr.GetComponent<LineRenderer>().material;
						line.SetWidth(GlobalData.g_lineRendererThickness, GlobalData.g_lineRendererThickness);
	
						// The first note of a swipe ID only registers itself as head. Later notes
						// link to the head in one of the three cases below, chosen by spawn times.
						if(prevObj.ContainsKey(sID)) // if lane < prevLane, startcolor = lane, end = prevlane
						{
							// If the head's sprite is disabled, the new note is neither linked nor
							// stored as head.
							if(prevObj[sID].mObj.gameObj.enabled)
							{
								// Case 1, the head spawns later than the new note: the new note
								// becomes head and keeps the old head as its one-step history. The
								// old head's swipeObj points at the new note. Colours run from the
								// new lane to the old head's lane.
								if(prevObj[sID].mObj.spawnTime > spawnedObj.spawnTime)
								{
									spawnedObj.startColor = GlobalData.GetColor(i);	
									spawnedObj.endColor = GlobalData.GetColor(prevObj[sID].mLane);

									spawnedObj.prevData = prevObj[sID].mObj;
									spawnedObj.prevLane = prevObj[sID].mLane;

																		
									prevObj[sID].mObj.swipeObj = spawnedObj.gameObj;
									prevObj[sID].mObj.diffNormTime = spawnedObj.startTime;										
									
									prevObj[sID].mObj = spawnedObj;
									prevObj[sID].mLane = i;
								}
								else
								{
									// Case 2, the head spawns no later than the new note: its
									// history prevs decides the link.
									GlobalData.GameData prevs = prevObj[sID].mObj.prevData;
									int prevl = prevObj[sID].mObj.prevLane;
	
									//step one in history
									if(prevs != null)
									{
										// prevs spawns later than the new note: the new note links
										// back to the head and prevs points forward to the new
										// note, placing the new note between them. The new note
										// becomes head and keeps prevs as its history.
										if(prevs.spawnTime > spawnedObj.spawnTime)
										{
											spawnedObj.startColor = GlobalData.GetColor(prevObj[sID].mLane);	
											spawnedObj.endColor = GlobalData.GetColor(i);

											// setting spawnedObj
											spawnedObj.swipeObj = prevObj[sID].mObj.gameObj;
											spawnedObj.diffNormTime = prevObj[sID].mObj.startTime;

											// setting prevObj
											prevObj[sID].mObj.attachedToObj = spawnedObj.gameObj;

											// backup
											spawnedObj.prevData = prevs;
											spawnedObj.prevLane = prevl;

											prevs.swipeObj = spawnedObj.gameObj;
											prevs.diffNormTime = spawnedObj.startTime;																			
											prevs.startColor = GlobalData.GetColor(i);	
											prevs.endColor = GlobalData.GetColor(prevl);
											
											prevObj[sID].mObj.prevData = null;
											prevObj[sID].mObj.prevLane = GlobalData.NON_SWIPE;
											
											prevObj[sID].mObj = spawnedObj;
											prevObj[sID].mLane = i;
										}
										else
										{
											// The new note spawns no earlier than prevs and attaches
											// after it, then becomes the head.
											spawnedObj.startColor = GlobalData.GetColor(prevl);	
											spawnedObj.endColor = GlobalData.GetColor(i);
											
											spawnedObj.swipeObj = prevs.gameObj;
											prevs.attachedToObj = spawnedObj.gameObj;																					
											spawnedObj.diffNormTime = prevs.startTime;
											
											// Clearing the old head's history leaves the head as
											// the only record carrying prevData.
											prevObj[sID].mObj.prevData = null;
											prevObj[sID].mObj.prevLane = GlobalData.NON_SWIPE;											
											
											prevObj[sID].mObj = spawnedObj;
											prevObj[sID].mLane = i;
										}
									}
									else
									{
										// Case 3, with no history: the new note links back to the
										// head and the head points forward through attachedToObj.
										// The new note then becomes head, and its diffNormTime is
										// the old head's start time.
										spawnedObj.startColor = GlobalData.GetColor(prevObj[sID].mLane);	
										spawnedObj.endColor = GlobalData.GetColor(i);
	
										spawnedObj.swipeObj = prevObj[sID].mObj.gameObj;
										spawnedObj.diffNormTime = prevObj[sID].mObj.startTime;
																			
										prevObj[sID].mObj.attachedToObj = spawnedObj.gameObj;

										prevObj[sID].mObj = spawnedObj;
										prevObj[sID].mLane = i;
									}
								}
							}
						}
						else
						{
							// The entry keeps the same GameData instance that goes into
							// g_melodyNotes, so later edits through prevObj reach that note.
							prevObj.Add(sID, new PreviousObject(ref spawnedObj, i));
						}
					}
					
					//---continue---
					
					spawnedObj.gameObj.alpha = 0.0f;
					// The sprite is hidden first, then a TweenAlpha is added to fade it in once,
					// from 0 to 1 over 1.612 seconds.
					spawnedObj.gameObj.gameObject.AddComponent<TweenAlpha>();
					if(spawnedObj.gameObj.GetComponent<TweenAlpha>())
					{
						spawnedObj.gameObj.GetComponent<TweenAlpha>().duration = 1.612f;
						spawnedObj.gameObj.GetComponent<TweenAlpha>().style = UITweener.Style.Once;
						spawnedObj.gameObj.GetComponent<TweenAlpha>().from = 0.0f;
						spawnedObj.gameObj.GetComponent<TweenAlpha>().to = 1.0f;
						spawnedObj.gameObj.GetComponent<TweenAlpha>().PlayForward();
					}
										
					// bScoring reads the head of this lane list and destroys it once it passes the
					// camera.
					GlobalData.g_melodyNotes[i].Add(spawnedObj);

					GlobalData.StoreExportData(i);
				}
			}
		}//for
	}
	
	/// <summary>
	/// Head of one swipe chain: the latest linked note record and the lane it spawned in.
	/// </summary>
	public class PreviousObject
	{
		// data members
		public GlobalData.GameData mObj;
		public int mLane;
		
		// ctor
		public PreviousObject(ref GlobalData.GameData obj, int lane)
		{
			mObj = obj;
			mLane = lane;
		}
	}
}
