/*
 * Holds the current pair of block textures and switches between a normal pair and an alternate
 * pair. Texture 1 covers most plain blocks; texture 5 covers Dot-shaped and Blue blocks. Awake
 * restores the choice saved in PlayerPrefs under ColourPref. UpdateBlockColourScheme saves a new
 * choice and swaps the pair through the instance stored in Awake. Block asks GetProperTexture for
 * its texture only in CreateNewBlock.
 */
using UnityEngine;

public class BlockColourScheme : MonoBehaviour
{
    #region Variables and Props

    public Texture normalTexture1;
    public Texture alternateTexture1;

    public Texture normalTexture5;
    public Texture alternateTexture5;

    private static Texture _currentTexture1;
    private static Texture _currentTexture5;
    private static string _currentTextureName = "normal";

    private static BlockColourScheme mInstance;

    public static Texture CurrentTexture1
    {
        get { return _currentTexture1; }
        set { }
    }

    public static Texture CurrentTexture5
    {
        get { return _currentTexture5; }
        set { }
    }

    public static string CurrentTextureName
    {
        get { return _currentTextureName; }
        set { }
    }

    #endregion

    
    #region Standard Unity Methods

    public void Awake()
    {
		mInstance = this;

		_currentTexture1 = normalTexture1;
        _currentTexture5 = normalTexture5;
        
        _currentTextureName = PlayerPrefs.GetString("ColourPref" ,"normal");

        // Any stored value other than alternate keeps the normal textures.
        if (_currentTextureName == "alternate")
        {
            _currentTexture1 = alternateTexture1;
            _currentTexture5 = alternateTexture5;
        }
    }
    
	void Start()
	{
		
	}

	#endregion
	
	#region Functions

    public static void UpdateBlockColourScheme(bool alternateTexture)
    {
        if (alternateTexture == true)
        {
            PlayerPrefs.SetString("ColourPref", "alternate");
			_currentTextureName = "alternate";

			// Needs Awake to have run, since the textures are read from the stored instance.
			_currentTexture1 = mInstance.alternateTexture1;
			_currentTexture5 = mInstance.alternateTexture5;
        }
        else
        {
            PlayerPrefs.SetString("ColourPref", "normal");
			_currentTextureName = "normal";
			
			_currentTexture1 = mInstance.normalTexture1;
			_currentTexture5 = mInstance.normalTexture5;
        }        
    }

    public static bool IsNormalBlockColourScheme()
    {
        if (_currentTextureName == "normal")
        {
            return true;
        }
        return false;
    }

	public static Texture GetProperTexture(Block.BlockColor blockColour, Block.BlockShape blockShape)
	{
		// Every colour not listed below gets texture 1. Examples: Red Circle gives texture 1, Red
		// Dot gives texture 5, Blue of any shape gives texture 5, and Bomb gives texture 1.
		Texture tex = CurrentTexture1;

		switch(blockColour)
		{
			case Block.BlockColor.Green:
			case Block.BlockColor.Red:
			case Block.BlockColor.Purple:
			case Block.BlockColor.Yellow:

				switch(blockShape)
				{
					case Block.BlockShape.Circle:
					case Block.BlockShape.Moon:
					case Block.BlockShape.Swirl:
					case Block.BlockShape.Triangle:

						tex = CurrentTexture1;

						break;
					case Block.BlockShape.Dot:

						tex = CurrentTexture5;

						break;
				}

				break;
			case Block.BlockColor.Blue:

				tex = CurrentTexture5;

				break;
		}

		return tex;
	}
    #endregion

}
