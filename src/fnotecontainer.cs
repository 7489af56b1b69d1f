/*
 * Keeps a static note grid for each row. GridInfo holds one gridinfo per column, and Rowninfo
 * lists each row's noteinfo objects. InitGridInfo and InitRowInfo must run before
 * PushNoteToContainer, which takes a 1-based row number and fills every column a note spans with
 * entries that share one noteinfo. Columns turn into time through the current playlist's bar
 * length, at 16 columns per bar, and the comparers order notes by timing or column and copies by
 * start column.
 */
using UnityEngine;
using System.Collections;

public static class fnotecontainer  {
	
	public static double NumSecondsPerMin = 60;
	/// <summary>
	/// Width of each row in columns; at 16 columns per bar this gives 120 bars.
	/// </summary>
	public static int numberofcolumn = 1920;

	public static int TimeSigniture = 4;
	/// <summary>
	/// The 7 is only an initial capacity; the list stays empty until InitGridInfo appends
	/// GlobalData.LaneNum rows.
	/// </summary>
	public static System.Collections.Generic.List<System.Collections.Generic.List<gridinfo>> GridInfo = new System.Collections.Generic.List<System.Collections.Generic.List<gridinfo>>(7);
	public static System.Collections.Generic.List<System.Collections.Generic.List<noteinfo>> Rowninfo = new System.Collections.Generic.List<System.Collections.Generic.List<noteinfo>>(7);
	public static int lastgroupindex = 0;
	public static int emptiedindex = 0;
	public static System.Collections.Generic.List<System.Collections.Generic.List<noterowcol>> GroupInfo = new System.Collections.Generic.List<System.Collections.Generic.List<noterowcol>>();
	public static noterowcol prevgroupnote;

	public struct rowcol {

		
		public int row;
		public int col;
		public static bool operator == (rowcol rc1, rowcol rc2){
			if(rc1.row == rc2.row && rc1.col == rc2.col){
				return true;
			}
			return false;
		}

		public static bool operator != (rowcol rc1, rowcol rc2){
			if(rc1.row != rc2.row || rc1.col != rc2.col){
				return true;
			}
			return false;
		}


	}
	
	public struct noterowcol{
		public int col;
		public int row;
		public Vector3 worldpos ;
	}

	public enum notetype{
		oneeight = 0,
		onequarter = 1,
		onehalf = 2,
		one = 3,
	};
	
	public class noterowcolcomparer : System.Collections.Generic.IComparer <noterowcol> {
		public noterowcolcomparer(){
		}
		/// <summary>
		/// Orders by col alone, so entries in different rows with the same column compare equal.
		/// </summary>
		public int Compare(noterowcol x ,noterowcol  y){
			if(x.col > y.col){
				return 1;
			}
			if(x.col == y.col){
				return 0;
			}
			return -1;
		}
		
	}
	
	public class noteinfo{
		public noteinfo(){
		}
		public double timing{get;set;}
		public int columnnum{get;set;}
		public notetype type {get;set;}
		public int group{get;set;}
		public int state{get;set;}  //0 == inactive, 1== Active.
		
	}
	

	public class groupline{
		public Vector3 linestart;
		public Vector3 lineend;
		public rowcol linestartrowcol;
		public rowcol lineendrowcol;
		public groupline(){
			
		}
	}
	public class NoteinfoComparer : System.Collections.Generic.IComparer <noteinfo> {
		public NoteinfoComparer(){
		}
		/// <summary>
		/// Ascending by timing; equal timings compare as 0, so List.Sort may leave them in any
		/// order.
		/// </summary>
		public int Compare (noteinfo x ,noteinfo  y){
			if(x.timing > y.timing){
				return 1;
			}
			if(x.timing == y.timing){
				return 0;
			}
			return -1;
		}
	}
	public class INVNoteinfoComparer : System.Collections.Generic.IComparer<noteinfo> {
		public INVNoteinfoComparer()
		{
        }
		public int Compare(noteinfo x, noteinfo y)
		{
            if (x.columnnum > y.columnnum	 )
			{
				return 1;
			}
            if (x.columnnum == y.columnnum)
			{
				return 0;
			}
            
				return -1;
			
		}
	}

	
	public class CopyinfoComparer : System.Collections.Generic.IComparer<copyinfo> {
		public CopyinfoComparer()
		{
		}
		public int Compare(copyinfo x, copyinfo y)
		{
            if (x.startgrid > y.startgrid)
			{
				return 1;
			}
            if (x.startgrid == y.startgrid)
			{
				return 0;
			}
            
				return -1;
			
		}
	}
	
	public struct copyinfo{
		public int startgrid;
		public int endgrid;
		public int rownum;
		public noteinfo Mnoteinfo;

		public copyinfo(int mstartgrid , int mendgrid, int mrownum, noteinfo mnoteinfo){
			startgrid = mstartgrid;
			endgrid = mendgrid;
			rownum = mrownum;
			Mnoteinfo = mnoteinfo;
		}
	}

	public static System.Collections.Generic.List<copyinfo> CopyInfo = new System.Collections.Generic.List<copyinfo>(); 
	public class gridinfo{
		/// <summary>
		/// fill marks a column covered by a note; startgrid and endgrid are that note's first and
		/// last column, or -1 when the column is empty.
		/// </summary>
		public bool fill;
		public int startgrid;
		public int endgrid;
		public noteinfo Mnoteinfo;
		public gridinfo(){
			fill = false;
			startgrid = -1;
			endgrid = -1;
			Mnoteinfo = new noteinfo();
		}
		public gridinfo( bool mfill, int mstartgrid, int mendgrid, noteinfo mnoteinfo){
			fill= mfill;
			startgrid = mstartgrid;
			endgrid = mendgrid;
			Mnoteinfo = mnoteinfo;
		}
		/// <summary>
		/// Clears the span but leaves Mnoteinfo pointing at its last note.
		/// </summary>
		public void resetgrid(){
			fill = false;
			startgrid = -1;
			endgrid = -1;
		}

		
	}
	public static System.Collections.Generic.List<groupline> grouplinesinfo = new System.Collections.Generic.List<groupline>();

	public static double ColToTime(int col){
		
		// -1 means no playlist is chosen, and every column then maps to time 0.
		if(fplayListContainer.currentplaylistindex == -1){
			return 0.0;

		}
		int plistindex = fplayListContainer.currentplaylistindex;
		double normalisedtimingperbar = fplayListContainer.playlistinfo[plistindex].normtimeperbar;
		
		Debug.Log("onebartiming " + normalisedtimingperbar);
		// Example: with normtimeperbar 2.0, one column lasts 0.125 and column 8 maps to 1.0.
		double onegridduration = normalisedtimingperbar/16.0;
		Debug.Log("onegridduration " + onegridduration);
		return onegridduration * col;
	}
	/// <summary>
	/// Returns the number of columns a note type spans, from 2 for oneeight up to 16 for one; any
	/// other value gives -1.
	/// </summary>
	public static int numberofgrid(notetype mnotype){
		switch (mnotype) {
				case notetype.oneeight:
					return 2;
				case notetype.onequarter:
					return 4;
				case notetype.onehalf:
					return 8;
				case notetype.one:
					return 16;
				default:
					return -1;
				}
	}

	public static void PushNoteToContainer(int rownumber, int colindex , notetype mnotetype , int group = -1, int state = 0){


		noteinfo mnoteinfo = new noteinfo();
		mnoteinfo.timing = ColToTime(colindex);
		mnoteinfo.type = mnotetype;
		mnoteinfo.columnnum = colindex;
		mnoteinfo.group = group;
		mnoteinfo.state = state;

		int gridcount = numberofgrid(mnotetype);

		// rownumber is 1-based, so row 1 is stored at index 0.
		Rowninfo[rownumber-1].Add(mnoteinfo);


		// Example: a onequarter note at column 10 fills columns 10 to 13. Each entry gets
		// startgrid 10, endgrid 13 and the same noteinfo, so a state change made through any
		// column is seen by all. colindex plus gridcount must not exceed numberofcolumn.
		for(int i = 0 ; i <gridcount ; i++){
			gridinfo newgridinfo = new gridinfo(true , colindex , colindex + gridcount - 1, mnoteinfo);
			GridInfo[rownumber-1][colindex + i] = newgridinfo;
		}
	}


	public static void InitGridInfo(){
		// Appends to GridInfo rather than replacing it, so each call adds another LaneNum rows of
		// numberofcolumn empty entries.
		for(int i = 0 ; i< GlobalData.LaneNum; i ++){
			GridInfo.Add(new System.Collections.Generic.List<gridinfo>());
			for(int j = 0 ;j < numberofcolumn; j++){
				GridInfo[i].Add(new gridinfo());
			}
		}
	}

	public static void InitRowInfo(){
		for(int i = 0; i < GlobalData.LaneNum ; i ++){
			Rowninfo.Add(new System.Collections.Generic.List<noteinfo>());
		}
	}
	

}
