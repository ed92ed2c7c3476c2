/*
 * Records the power-ups the player chooses, up to three. Each is stored in PlayerPrefs under keys
 * powerup1 to powerup3 and in an in-memory array exposed as CurrentPowerups. Each Set method fills
 * the next free slot, so the order of calls decides which slot a power-up lands in. Once three are
 * chosen, further calls change nothing.
 */
using UnityEngine;

public class MenuPowerups : MonoBehaviour
{
    

    /// <summary>
    /// Number of slots filled, from 0 to 3; nothing in this class lowers it, so the slots fill only
    /// once per component lifetime.
    /// </summary>
    private int _powerupCount;
    /// <summary>
    /// Slot i holds the name stored under the PlayerPrefs key powerup(i + 1).
    /// </summary>
    private string[] _currentPowerups = new string[3];

    /// <summary>
    /// Unity creates MonoBehaviours itself; this empty constructor does no setup, and the field
    /// initializer builds the array.
    /// </summary>
    public MenuPowerups()
    {

    }

    public string[] CurrentPowerups
    {
        get { return _currentPowerups; }
        // Replacing the array leaves _powerupCount unchanged, so later Set calls still write at
        // the index given by the old count.
        set { _currentPowerups = value; }
    }

    public void Start()
    {
    }

    public void Update()
    {

    }

    public void SetRandomizePowerup()
    {
        // On the first call the count rises to 1, randomize is stored under powerup1 and in slot
        // 0; a fourth call to any Set method is ignored.
        if (_powerupCount < 3)
        {
        	_powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            // PlayerPrefs.SetString keeps the value in memory until PlayerPrefs.Save runs or the
            // application quits normally.
            PlayerPrefs.SetString(s, "randomize");

            _currentPowerups[_powerupCount - 1] = "randomize";              
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetClearOneColorPowerup()
    {
        if (_powerupCount < 3)
        {
        	_powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "clearonecolor");

            _currentPowerups[_powerupCount - 1] = "clearonecolor";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetScoreMultiplierPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "scoremultiplier");

            _currentPowerups[_powerupCount - 1] = "scoremultiplier";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetBlackHolePowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "blackhole");

            _currentPowerups[_powerupCount - 1] = "blackhole";

        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetExplosionPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            // The values are plain strings, so any reader of powerup1 to powerup3 sees exactly
            // these names.
            PlayerPrefs.SetString(s, "2xexplosion");

            _currentPowerups[_powerupCount - 1] = "2xexplosion";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetXBlockPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "x-block");

            _currentPowerups[_powerupCount - 1] = "x-block";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetMysteryBlockPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "mysteryblock");

            _currentPowerups[_powerupCount - 1] = "mysteryblock";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetTimeBonusPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "timebonus");

            _currentPowerups[_powerupCount - 1] = "timebonus";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetFireBlockPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "fireblock");

            _currentPowerups[_powerupCount - 1] = "fireblock";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    public void SetBombBlockPowerup()
    {
        if (_powerupCount < 3)
        {
            _powerupCount++;

            string s = "powerup" + _powerupCount.ToString();
            PlayerPrefs.SetString(s, "bombblock");

            _currentPowerups[_powerupCount - 1] = "bombblock";
        }
        else
        {
            //We have reached the maximum power up count
        }
    }

    /// <summary>
    /// Has an empty body, so calling it changes nothing.
    /// </summary>
    public void PopulatePowerupList()
    {
    }
}
