/*
 * Lets the player slide four buttons between eight sockets, arranged by the move table as two rows
 * of four, by pressing on a socket and releasing after a drag. A press raycasts for a socket and
 * grabs the button inside its bounds. The release turns the drag into a direction, finds the
 * neighbour cell from the starting socket's name and, if the board array marks that cell empty,
 * records the move and starts a glide. Each later frame moves the button toward the target until
 * it snaps into place and all grab state is cleared. m_movee and m_isMoving gate the phases: a
 * press is taken only when both are clear, and a release only while a button is held but not yet
 * gliding.
 */
using UnityEngine;

public class bDragObject : MonoBehaviour 
{	
	/***********************************************************/
	/***********************  Structs  *************************/
	/***********************************************************/
	enum DIRECTION_KIND
	{
		/// <summary>
		/// UNKNOWN stays when the drag on the kept axis is 0.01 pixels or less; no socket branch
		/// accepts it, so such a release drops the button without moving it.
		/// </summary>
		UNKNOWN = 0,
		UP,
		DOWN,
		LEFT,
		RIGHT,
		
		DIRECTION_KIND_COUNT
	};
	
	enum CELL_STATUS_KIND
	{
		/// <summary>
		/// Cells hold 0 for empty or the grabbed button's number 1–4, the same value as
		/// m_moveeIndex, so a cell can be tested against EMPTY or written with m_moveeIndex
		/// directly.
		/// </summary>
		EMPTY = 0,
		FILLED_BY_BUTTON_1,
		FILLED_BY_BUTTON_2,
		FILLED_BY_BUTTON_3,
		FILLED_BY_BUTTON_4,
		
		CELL_STATUS_KIND_COUNT
	};
	
	/***********************************************************/
	/***********************  Members **************************/
	/***********************************************************/
	/********************  Public members **********************/
	
	public GameObject[] _sockets = new GameObject[8];
	/// <summary>
	/// Order matters: slot i is stored on the board as i+1, and Start places buttons 1–4 in cells
	/// 4–7.
	/// </summary>
	public GameObject[] _buttons = new GameObject[4];
	
	/// <summary>
	/// -1 sets every bit, so by default the press raycast can hit any layer.
	/// </summary>
	public LayerMask _layerMask = -1;
	
	/// <summary>
	/// Base glide speed in world units per second; the glide goes faster while the squared distance
	/// plus 0.1 exceeds it.
	/// </summary>
	public float _speed = 20.0f;
	/// <summary>
	/// Distance at which the glide ends by placing the button exactly on the target socket.
	/// </summary>
	public float _snapEpsilon = 0.3f;
	
	/******************  Private members ***********************/	
	private Vector3 m_velocity = Vector3.zero;
	
	/// <summary>
	/// Screen position at the press; the release subtracts it from the current mouse position to
	/// get the drag.
	/// </summary>
	private Vector3 m_lastMousePos = Vector3.zero;
	private Vector3 m_lastWorldPos = Vector3.zero;
	
	private Camera m_mainCam = null;
	/// <summary>
	/// Socket the button glides to; it is set in the same step that sets m_isMoving.
	/// </summary>
	private Transform m_currTarget = null;
	/// <summary>
	/// True from an accepted release until the snap; while set, presses and releases are ignored.
	/// </summary>
	private bool m_isMoving = false;
	
	/// <summary>
	/// Button currently grabbed or gliding; null means no grab is in progress.
	/// </summary>
	private GameObject m_movee = null;
	/// <summary>
	/// Socket hit by the press; its name, not its slot in _sockets, selects the neighbour table on
	/// release.
	/// </summary>
	private GameObject m_startingEnclosingCell = null;
	
	// chessboard data structure (init in start)
	private int[] m_currentBoardStatus = new int[8];
	private int m_whoIsReadyToMove = -1;
	
	/// <summary>
	/// Number 1–4 of the grabbed button, written into the target cell; it keeps its last value
	/// after a move ends.
	/// </summary>
	private int m_moveeIndex = -1;
	
	/*********************  Functions ************************/
	/*********************************************************/
	void Start () 
	{
		// Cached once here; the press raycast uses it.
		m_mainCam = Camera.main;
		
		// Cells 0–3 start empty and cells 4–7 hold buttons 1–4 in order, matching the buttons'
		// starting sockets.
		m_currentBoardStatus[0] = (int)CELL_STATUS_KIND.EMPTY;
		m_currentBoardStatus[1] = (int)CELL_STATUS_KIND.EMPTY;
		m_currentBoardStatus[2] = (int)CELL_STATUS_KIND.EMPTY;
		m_currentBoardStatus[3] = (int)CELL_STATUS_KIND.EMPTY;
		
		// watch out for cell index mismatch
		m_currentBoardStatus[4] = (int)CELL_STATUS_KIND.FILLED_BY_BUTTON_1;
		m_currentBoardStatus[5] = (int)CELL_STATUS_KIND.FILLED_BY_BUTTON_2;
		m_currentBoardStatus[6] = (int)CELL_STATUS_KIND.FILLED_BY_BUTTON_3;
		m_currentBoardStatus[7] = (int)CELL_STATUS_KIND.FILLED_BY_BUTTON_4;
	}
		

	// Update is called once per frame
	void Update () 
	{	
		// A new press is taken only when no button is held or gliding.
		if(Input.GetMouseButtonDown(0) && !m_movee && !m_isMoving)
		{
			Ray _ray = m_mainCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit _hit = new RaycastHit();
			
			// Hits outside _layerMask are ignored; a hit on an object not tagged "socket" leaves
			// earlier state untouched, while a complete miss clears it in the else branch.
			if(Physics.Raycast(_ray, out _hit, Mathf.Infinity, _layerMask.value))
			{
				Debug.Log("hit: " + _hit.collider.gameObject.name);
				
				if(_hit.collider.gameObject.tag == "socket")
				{
					// The first button whose pivot lies inside the hit socket's renderer bounds is
					// grabbed; a socket holding no button grabs nothing.
					for(int i = 0; i < 4; ++i)
					{
						// found matching _sockets
						if(_hit.collider.gameObject.renderer.bounds.Contains(_buttons[i].transform.position))
						{					
							// Slot i is stored as i+1, so _buttons[0] is written to the board as
							// FILLED_BY_BUTTON_1.
							m_movee = _buttons[i];
							m_moveeIndex = i+1;  // important for chessboard
							m_startingEnclosingCell = _hit.collider.gameObject;
							
							Debug.Log("m_moveeIndex:" + m_moveeIndex.ToString());
							
							// Taken at the press so the release measures the whole drag from this
							// point.
							m_lastMousePos = Input.mousePosition;
							m_lastWorldPos = _buttons[i].transform.position;
							break;
						}						
					}
				}
			}
			else
			{				
				// A miss clears grab state; m_isMoving is already false here because the press is
				// only taken when it is false.
				m_movee = null;
				m_startingEnclosingCell = null;
				m_isMoving = false;
				Debug.Log("down miss");
			}
		}
		else if(Input.GetMouseButtonUp(0) && !m_isMoving && m_movee)
		{
			// first convert mouse to movement vector
			Vector3 _mouseMovement = Input.mousePosition - m_lastMousePos;
			
			// Keeps only the dominant axis so a diagonal drag counts as one direction; on a tie x
			// is zeroed and the drag reads as vertical. Example: (30, -10) becomes (30, 0), read
			// as RIGHT.
			if(Mathf.Abs(_mouseMovement.x) > Mathf.Abs(_mouseMovement.y))
			{
				_mouseMovement.y = 0;	
			}
			else
			{
				_mouseMovement.x = 0;	
			}
			
			// deduce direction
			DIRECTION_KIND _currMovement = DIRECTION_KIND.UNKNOWN;
			
			// Horizontal is tested first, but after the zeroing above at most one axis is
			// non-zero, so the order only matters for an all-zero drag, which stays UNKNOWN.
			if(_mouseMovement.x > 0.01f)
			{
				_currMovement = DIRECTION_KIND.RIGHT;
			}
			else if(_mouseMovement.x < -0.01f)
			{
				_currMovement = DIRECTION_KIND.LEFT;
			}
			else if(_mouseMovement.y > 0.01f)
			{
				_currMovement = DIRECTION_KIND.UP;
			}
			else if(_mouseMovement.y < -0.01f)
			{
				_currMovement = DIRECTION_KIND.DOWN;
			}
			
			// based on where our starting position was, we can predict where we are going to
			if (m_startingEnclosingCell.name == "Socket1")
			{			
				// LEFT and RIGHT step the index by one within cells 0–3 or 4–7, UP adds 4 and DOWN
				// subtracts 4; edge sockets list only the directions that stay on the board.
				if (_currMovement == DIRECTION_KIND.UP)
				{
					// A move is accepted only into an empty cell; otherwise m_isMoving stays false
					// and the button is released after this chain.
					if (m_currentBoardStatus[4] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[4]
						m_currTarget = _sockets[4].transform;
						
						// update cell index statuses
						m_currentBoardStatus[4] = m_moveeIndex;
						// The board changes at release, before the glide: the target is claimed
						// and the source cleared at once.
						m_currentBoardStatus[0] = (int)CELL_STATUS_KIND.EMPTY;
						
						// Setting this lets the movement block below start the glide in this same
						// frame.
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.RIGHT)
				{
					if (m_currentBoardStatus[1] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[1]
						m_currTarget = _sockets[1].transform;
						
						// update cell index statuses
						m_currentBoardStatus[1] = m_moveeIndex;
						m_currentBoardStatus[0] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket2")
			{			
				// Middle sockets allow three directions; any other direction leaves m_isMoving
				// false.
				if (_currMovement == DIRECTION_KIND.LEFT)
				{
					if (m_currentBoardStatus[0] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[0]
						m_currTarget = _sockets[0].transform;
						
						// update cell index statuses
						m_currentBoardStatus[0] = m_moveeIndex;
						m_currentBoardStatus[1] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.RIGHT)
				{
					if (m_currentBoardStatus[2] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[2]
						m_currTarget = _sockets[2].transform;
						
						// update cell index statuses
						m_currentBoardStatus[2] = m_moveeIndex;
						m_currentBoardStatus[1] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.UP)
				{
					if (m_currentBoardStatus[5] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[5]
						m_currTarget = _sockets[5].transform;
						
						// update cell index statuses
						m_currentBoardStatus[5] = m_moveeIndex;
						m_currentBoardStatus[1] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket3")
			{			
				if (_currMovement == DIRECTION_KIND.LEFT)
				{
					if (m_currentBoardStatus[1] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[1]
						m_currTarget = _sockets[1].transform;
						
						// update cell index statuses
						m_currentBoardStatus[1] = m_moveeIndex;
						m_currentBoardStatus[2] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.RIGHT)
				{
					if (m_currentBoardStatus[3] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[3]
						m_currTarget = _sockets[3].transform;
						
						// update cell index statuses
						m_currentBoardStatus[3] = m_moveeIndex;
						m_currentBoardStatus[2] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.UP)
				{
					if (m_currentBoardStatus[6] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[6]
						m_currTarget = _sockets[6].transform;
						
						// update cell index statuses
						m_currentBoardStatus[6] = m_moveeIndex;
						m_currentBoardStatus[2] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket4")
			{			
				// Socket4 has no RIGHT entry because it ends its row.
				if (_currMovement == DIRECTION_KIND.UP)
				{
					if (m_currentBoardStatus[7] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[7]
						m_currTarget = _sockets[7].transform;
						
						// update cell index statuses
						m_currentBoardStatus[7] = m_moveeIndex;
						m_currentBoardStatus[3] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.LEFT)
				{
					if (m_currentBoardStatus[2] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[2]
						m_currTarget = _sockets[2].transform;
						
						// update cell index statuses
						m_currentBoardStatus[2] = m_moveeIndex;
						m_currentBoardStatus[3] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket5")
			{			
				// Socket5 starts the upper row, so only DOWN to cell 0 and RIGHT to cell 5 exist.
				if (_currMovement == DIRECTION_KIND.DOWN)
				{
					if (m_currentBoardStatus[0] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[0]
						m_currTarget = _sockets[0].transform;
						
						// update cell index statuses
						m_currentBoardStatus[0] = m_moveeIndex;
						m_currentBoardStatus[4] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.RIGHT)
				{
					if (m_currentBoardStatus[5] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[5]
						m_currTarget = _sockets[5].transform;
						
						// update cell index statuses
						m_currentBoardStatus[5] = m_moveeIndex;
						m_currentBoardStatus[4] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket6")
			{			
				if (_currMovement == DIRECTION_KIND.LEFT)
				{
					if (m_currentBoardStatus[4] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[4]
						m_currTarget = _sockets[4].transform;
						
						// update cell index statuses
						m_currentBoardStatus[4] = m_moveeIndex;
						m_currentBoardStatus[5] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.RIGHT)
				{
					if (m_currentBoardStatus[6] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[6]
						m_currTarget = _sockets[6].transform;
						
						// update cell index statuses
						m_currentBoardStatus[6] = m_moveeIndex;
						m_currentBoardStatus[5] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.DOWN)
				{
					if (m_currentBoardStatus[1] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[1]
						m_currTarget = _sockets[1].transform;
						
						// update cell index statuses
						m_currentBoardStatus[1] = m_moveeIndex;
						m_currentBoardStatus[5] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket7")
			{			
				if (_currMovement == DIRECTION_KIND.LEFT)
				{
					if (m_currentBoardStatus[5] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[5]
						m_currTarget = _sockets[5].transform;
						
						// update cell index statuses
						m_currentBoardStatus[5] = m_moveeIndex;
						m_currentBoardStatus[6] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.RIGHT)
				{
					if (m_currentBoardStatus[7] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[7]
						m_currTarget = _sockets[7].transform;
						
						// update cell index statuses
						m_currentBoardStatus[7] = m_moveeIndex;
						m_currentBoardStatus[6] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.DOWN)
				{
					if (m_currentBoardStatus[2] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[2]
						m_currTarget = _sockets[2].transform;
						
						// update cell index statuses
						m_currentBoardStatus[2] = m_moveeIndex;
						m_currentBoardStatus[6] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			else if (m_startingEnclosingCell.name == "Socket8")
			{			
				// Socket8 ends the upper row, so only DOWN to cell 3 and LEFT to cell 6 exist.
				if (_currMovement == DIRECTION_KIND.DOWN)
				{
					if (m_currentBoardStatus[3] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[3]
						m_currTarget = _sockets[3].transform;
						
						// update cell index statuses
						m_currentBoardStatus[3] = m_moveeIndex;
						m_currentBoardStatus[7] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
				else if (_currMovement == DIRECTION_KIND.LEFT)
				{
					if (m_currentBoardStatus[6] == (int)CELL_STATUS_KIND.EMPTY)
					{
						// send target to _sockets[6]
						m_currTarget = _sockets[6].transform;
						
						// update cell index statuses
						m_currentBoardStatus[6] = m_moveeIndex;
						m_currentBoardStatus[7] = (int)CELL_STATUS_KIND.EMPTY;
						
						m_isMoving = true;
					}
				}
			}
			// A drag that leads nowhere lets the button go, so the next press can grab again.
			if(!m_isMoving)
				m_movee = null;
		}
		
		// actual movement here
		if(m_isMoving && m_movee != null)
		{
			// Within _snapEpsilon the button is placed exactly on the target and grab state is
			// cleared, so the next press is accepted.
			if(Vector3.Distance(m_movee.transform.position, m_currTarget.position) < _snapEpsilon)
			{
				m_movee.transform.position = m_currTarget.position;
				m_movee = null;
				m_startingEnclosingCell = null;
				
				m_isMoving = false;
			}
			else
			{
				Vector3 _toPos = m_currTarget.position - m_movee.transform.position;
								
				// Mathf.Clamp(_speed, 0.1 + d², _speed) returns the larger of _speed and 0.1 plus
				// the squared distance. With _speed 20 at distance 5, d² = 25 gives 25.1 units per
				// second; at distance 2, 4.1 is smaller, so 20 is used.
				m_movee.transform.position += _toPos.normalized * Mathf.Clamp(_speed, 0.1f + Vector3.Dot(_toPos, _toPos), _speed) * Time.deltaTime;
			}
		}	
	}
}
