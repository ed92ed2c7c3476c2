using UnityEngine;
using System.IO;

public class ReadWritePuzzles : MonoBehaviour {

    /*This class saves, reads and deletes puzzle files on a developer's machine */
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }


    //Writes a JSON String to the specified filename
    public static void WriteFile(string fileName, string JSONdata)
    {
        string path = string.Empty;
        if(UnityGUIButtonsAndInput.userName == "devuser1")
        {
            path = "c:\\Users\\Media\\My Documents\\Unity Mecurial\\VexPuzzles\\Assets\\Resources\\Puzzles\\" + fileName + ".txt";
        }
        else if (UnityGUIButtonsAndInput.userName == "devuser2")
        {
            path = "f:\\VexBlocksPuzzles\\Assets\\Resources\\Puzzles\\" + fileName + ".txt";
        }
        //Write the text to the file
        File.WriteAllText(path, JSONdata);
    }

    //Reads a JSON string from the given filename and returns as a string
    public static string ReadFile(string fileName)
    {
        string JSONData = string.Empty;
        string path = "c:\\Users\\Media\\My Documents\\Unity Mecurial\\VexPuzzles\\Assets\\Resources\\Puzzles\\" + fileName + ".txt";
        

        if (File.Exists(path))
        {
            JSONData = File.ReadAllText(path);
        }
        else
        {
            path = "f:\\VexBlocksPuzzles\\Assets\\Resources\\Puzzles\\" + fileName + ".txt";

            if (File.Exists(path))
            {
                JSONData = File.ReadAllText(path);
            }
        }

        
        return JSONData;
    }

    public static void DeleteFile(string fileName)
    {
		string path = string.Empty;
        if(UnityGUIButtonsAndInput.userName == "devuser1")
        {
            path = "c:\\Users\\Media\\My Documents\\Unity Mecurial\\VexPuzzles\\Assets\\Resources\\Puzzles\\" + fileName + ".txt";
        }
        else if (UnityGUIButtonsAndInput.userName == "devuser2")
        {
            path = "f:\\VexBlocksPuzzles\\Assets\\Resources\\Puzzles\\" + fileName + ".txt";
        }

        //This will delete the file if it exists
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

}
