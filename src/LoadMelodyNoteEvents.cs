/*
 * Reads a level's melody file from Resources through TxtParser and sorts each parsed line into one
 * of eight lists of MelodyNoteLean by a lane character. Load first replaces all eight lists with
 * empty ones, so a failed load leaves them empty rather than holding the previous level's notes.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections;

public static class LoadMelodyNoteEvents
{
    public static ArrayList g_MelodyNotesLeanArray1 = null;
    public static ArrayList g_MelodyNotesLeanArray2 = null;
    public static ArrayList g_MelodyNotesLeanArray3 = null;
    public static ArrayList g_MelodyNotesLeanArray4 = null;
    public static ArrayList g_MelodyNotesLeanArray5 = null;
    public static ArrayList g_MelodyNotesLeanArray6 = null;
    public static ArrayList g_MelodyNotesLeanArray7 = null;
    public static ArrayList g_MelodyNotesLeanArray8 = null;
    public static void Load (int _whichLevel)
    {
        g_MelodyNotesLeanArray1 = new ArrayList();
        g_MelodyNotesLeanArray2 = new ArrayList();
        g_MelodyNotesLeanArray3 = new ArrayList();
        g_MelodyNotesLeanArray4 = new ArrayList();
        g_MelodyNotesLeanArray5 = new ArrayList();
        g_MelodyNotesLeanArray6 = new ArrayList();
        g_MelodyNotesLeanArray7 = new ArrayList();
        g_MelodyNotesLeanArray8 = new ArrayList();
        TxtParser parser = new TxtParser();
        string _path;
        // Level 0 maps to the tutorial file. Level 1 and any other value map to the first level's
        // file.
        switch ( _whichLevel )
        {
        case 0:
            _path = "Tutorial/TutorialM1";
            break;
        case 1:
            _path = "Level_1/L1M1";
            break;
        default:
            _path = "Level_1/L1M1"; // this is the default level
            break;
        }

        UnityEngine.Object _loadMelodyTextFile = Resources.Load (_path);

        // A missing resource is logged and Load returns, leaving the eight lists empty.
        if( _loadMelodyTextFile == null )
        {
            Debug.LogError ("GameplayController: Resource.Load() failed");
            return;
        }
            
        TxtParser.ERROR_CODE parseResult = 
            parser.Parse (_loadMelodyTextFile.ToString (),
                             5,
                             6,
                             ",",
                             "#");

        // The asset is released right after parsing, because its text has already been copied out
        // as a string.
        Resources.UnloadAsset (_loadMelodyTextFile);

        if( parseResult != TxtParser.ERROR_CODE.SUCCESS )
        {
            Debug.LogError ("GameplayController: parse fail: " + parseResult);
            return;
        }

        for (int i = 0; i < parser.formattedData.Count; i++) 
        {
            MelodyNoteLean noteLean =  new MelodyNoteLean ();
            // Field 2 is the start time and field 3 the duration. The end is their sum, so 1.5 and
            // 0.25 give an end of 1.75.
            noteLean.start = float.Parse (((TxtParser.LineEntry)parser.formattedData[i]).attribStrings[2], CultureInfo.InvariantCulture);
            noteLean.end = noteLean.start + float.Parse (((TxtParser.LineEntry)parser.formattedData[i]).attribStrings[3], CultureInfo.InvariantCulture);
            noteLean.intersectionTime = 0.0f;
            // Only the first character of field 5 is read. It chooses the list, and a line whose
            // character is not '1' to '8' is logged and dropped.
            char ch = ((TxtParser.LineEntry)parser.formattedData[i]).attribStrings[5][0];

            switch (ch) 
            {
            case '1':
                g_MelodyNotesLeanArray1.Add (noteLean);
                break;
            case '2':
                g_MelodyNotesLeanArray2.Add (noteLean);
                break;
            case '3':
                g_MelodyNotesLeanArray3.Add (noteLean);
                break;
            case '4':
                g_MelodyNotesLeanArray4.Add (noteLean);
                break;
            case '5':
                g_MelodyNotesLeanArray5.Add (noteLean);
                break;
            case '6':
                g_MelodyNotesLeanArray6.Add (noteLean);
                break;
            case '7':
                g_MelodyNotesLeanArray7.Add (noteLean);
                break;
            case '8':
                g_MelodyNotesLeanArray8.Add (noteLean);
                break;
            default:
                Debug.LogError ("toPress is parsed wrongly");
                break;
            }
        }
    }
}
