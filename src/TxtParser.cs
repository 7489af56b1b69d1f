/*
 * Splits raw text into lines and, optionally, into separator-delimited fields, appending one
 * LineEntry per kept line to formattedData, and also wraps a StreamWriter for output. CreateFile
 * must run before write or closefile, since it sets the writer they use. Parse never clears
 * formattedData, so repeated calls accumulate entries.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TxtParser
{
	private StreamWriter writer;
	public ArrayList formattedData = new ArrayList();	

	private string[] m_separators = {"\n"};

	public TxtParser (){}
	public void Save(string _directory, string _fileName, string _attribSeparator)
	{}
	public void WriteToFile(string directory,string filename,string data)
	{}
	public void CreateFile(string directory,string filename)
	{Directory.CreateDirectory(directory); writer = new StreamWriter(directory + filename);}
	public void write(string data)
	{writer.Write(data);}
	public void closefile()
	{writer.Close();}
	/// <summary> Returns SUCCESS if succeed </summary>
	public ERROR_CODE Parse(string _rawText, int _numInitialLinesToSkip, int _numAttribs, string _attribSeparator, string _skipToken)
	{
		if (_rawText.Length == 0)
		{ return ERROR_CODE.EMPTY_INPUT_STRING; }
		
		if (_numInitialLinesToSkip < 0)
		{ return ERROR_CODE.NEGATIVE_NUM_LINES_TO_SKIP; }
		
		if ( _numAttribs < 0 )
		{ return ERROR_CODE.NEGATIVE_NUM_ATTRIBS; }
		
		if (_attribSeparator.Length == 0)
		{ return ERROR_CODE.EMPTY_ATTRIB_SEPARATOR; }
		
		
		ERROR_CODE errorCode = ERROR_CODE.SUCCESS;
		
		// Empty entries are dropped, so blank lines vanish before the skip count applies; with
		// CRLF input each line keeps its trailing "\r".
		string[] lineStrings = _rawText.Split( m_separators, System.StringSplitOptions.RemoveEmptyEntries );
		
		string[] separator = { _attribSeparator };
		
		// If the skip count is at least the line count, nothing is added and SUCCESS is returned.
		for ( int lineIndex=_numInitialLinesToSkip; lineIndex < lineStrings.Length; ++lineIndex)
		{
			if (lineStrings[lineIndex].Length == 0)
			{ continue; }
			
			// An empty skip token disables this check; with "#", a line "#header" is skipped.
			if ( _skipToken.Length > 0 && lineStrings[lineIndex].Length >= _skipToken.Length && 
			    _skipToken == lineStrings[lineIndex].Substring(0,_skipToken.Length) )
			{ continue; }
		
			LineEntry lineEntry = new LineEntry();
			
			lineEntry.rawLineString = lineStrings[lineIndex];
			
			// -------- breaking individual attribute strings --------
			if (_numAttribs > 0)
			{
				// Empty fields are dropped too: "a,,b" with "," yields two fields, not three.
				lineEntry.attribStrings = lineStrings[lineIndex].Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
				
				// A mismatched line is still added and parsing goes on, so the returned code only
				// says some line differed.
				if (lineEntry.attribStrings.Length != _numAttribs)
				{ errorCode = ERROR_CODE.INCONSISTENT_NUM_ATTRIB; }
			}
			
			formattedData.Add(lineEntry);
		}
		
		return errorCode;
	}
	
	public struct LineEntry
	{
		public string rawLineString; // the unedited, unprocessed string for this line
		public string [] attribStrings;

		/// <summary> Edit rawLineString after the attribStrings were modified </summary>
		public void UpdateRawLineString(string _attribSeparator)
		{
			rawLineString = string.Empty;
			
			// Joins all fields but the last with the separator, then appends the last, so
			// attribStrings needs at least one element.
			for (int attribIndex = 0; attribIndex < attribStrings.Length - 1; ++attribIndex)
			{
				rawLineString += attribStrings[attribIndex];
				rawLineString += _attribSeparator;
			}
			
			rawLineString += attribStrings[attribStrings.Length-1];
		}
	}
	
	public enum ERROR_CODE
	{
		SUCCESS,
		EMPTY_INPUT_STRING,
		NEGATIVE_NUM_LINES_TO_SKIP,
		NEGATIVE_NUM_ATTRIBS,
		EMPTY_ATTRIB_SEPARATOR,
		INCONSISTENT_NUM_ATTRIB
	}
}
