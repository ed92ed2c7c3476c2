/*
 * Spawns a random pooled block model under this object and derives its colour and shape from
 * keywords in the spawned instance's name. Update builds the block on its first run, then follows
 * the shared GameState.ExplosionOccuring flag: the block becomes a solid dynamic body while an
 * explosion runs and goes back to a kinematic trigger afterwards. Blocks under the MainMenu_BG
 * root never switch, and neither do Metal or Glass blocks. Plain colours take their texture from
 * BlockColourScheme when the block is created.
 */
using System;
using UnityEngine;

public class Block : MonoBehaviour
{
	#region Block Enums

	public enum BlockColor
	{
		Dead = 0,
		Green,
		Red,
		Purple,
		Yellow,
		Blue,
		Bomb,
		Mystery,
		Metal,
		Glass,
		Burnt
	};

	public enum BlockShape
	{
		Dead = 0,
		Circle,
		Moon,
		Swirl,
		Dot,
		Triangle,
		Bomb,
		Mystery,
		Metal,
		Glass,
		Burnt
	};

	#endregion
 
	#region Variables and Props

	private string _name = String.Empty;
	public Transform[] BlockPrefabs;
	private BlockColor _theBlockColor;
	private BlockShape _theBlockShape;
	private GameObject _child;

	private string _rootName;
    private Transform _transform;
    private bool _mainMenu_BG;

    private int _blockIndexNumber;

	//For Explodable blocks
	private bool _lastExplosionOccuringValue = true;
	private float _bombTimer;

    #endregion


    #region Standard Unity functions

    public BlockColor TheBlockColor
    {
      get { return _theBlockColor; }
    }

    public BlockShape TheBlockShape
    {
      get { return _theBlockShape; }
    }

    void Start()
    {
      
    }

    void Update()
    {
        // _transform is assigned only at the end of CreateNewBlock, so null here means the block
        // has not been built yet.
        if(_transform == null)
        {
	        CreateNewBlock();
        }

		if(!_mainMenu_BG)
		{
			if(_theBlockShape != BlockShape.Metal && 
				_theBlockShape != BlockShape.Glass)
			{
				if(GameState.ExplosionOccuring)
				{
					if(_lastExplosionOccuringValue != GameState.ExplosionOccuring)
					{
						// Runs only when the flag differs from the value seen last frame, so this
						// setup happens once per explosion; the body can then be pushed but stays
						// on its plane with Z frozen.
						_transform.rigidbody.isKinematic = false;
						collider.isTrigger = false;
						_transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
						
						_lastExplosionOccuringValue = GameState.ExplosionOccuring;
					}

				}
				else
				{
					if(_lastExplosionOccuringValue != GameState.ExplosionOccuring)
					{
						_transform.collider.isTrigger = true;

						// Velocity is cleared while the body is still dynamic, before it turns
						// kinematic again, so it stops where the explosion left it.
						if(!_transform.rigidbody.isKinematic)
						{
							_transform.rigidbody.velocity = Vector3.zero;	
						}
						_transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
						_transform.rigidbody.isKinematic = true;
						
						_lastExplosionOccuringValue = GameState.ExplosionOccuring;
					}
				}
			}
		}
    }

	#endregion


	#region Functions

	public void CreateNewBlock()
	{
		// Integer Random.Range excludes the upper bound, so with 4 prefabs the index is 0 to 3. An
		// empty BlockPrefabs array gives 0 and the lookup below throws.
		_blockIndexNumber = UnityEngine.Random.Range(0, BlockPrefabs.Length);

		if(_child != null)
		{
			ObjectPoolManager.DestroyPooled(_child);
		}

		_child = ObjectPoolManager.CreatePooled(BlockPrefabs[_blockIndexNumber].gameObject, 
			                                     transform.position,
			                                     transform.rotation);
		
		_child.transform.parent = transform;

		// Colour and shape are parsed from this instance name, so the prefab names must carry the
		// keywords checked below.
		_name = _child.transform.name;

		_child.transform.localScale = new Vector3(1f, 1f, 1f);

		CheckWhichColorItIs();
		CheckWhichShapeItIs();

		SetBlockColourScheme();
		
		_rootName = transform.root.name;
		
		_transform = transform;
		
		if(_rootName.Equals("MainMenu_BG"))
		{
			_mainMenu_BG = true;
		}
		else
		{
			_mainMenu_BG = false;
		}
	}

	private void CheckWhichColorItIs()
	{
		// The first matching keyword wins and Contains is case-sensitive, which is why both bomb
		// and Bomb are tested. A name containing dead is Dead whatever else it holds, and a name
		// with no known keyword throws.
		if(_name.Contains("dead"))
		{
			_theBlockColor = BlockColor.Dead;
		}
		else if(_name.Contains("green"))
		{
			_theBlockColor = BlockColor.Green;
		}
		else if(_name.Contains("red"))
		{
			_theBlockColor = BlockColor.Red;
		}
		else if(_name.Contains("purple"))
		{
			_theBlockColor = BlockColor.Purple;
		}
		else if(_name.Contains("yellow"))
		{
			_theBlockColor = BlockColor.Yellow;
		}
		else if(_name.Contains("blue"))
		{
			_theBlockColor = BlockColor.Blue;
		}
		else if(_name.Contains("bomb"))
		{
			_theBlockColor = BlockColor.Bomb;
		}
		else if(_name.Contains("Bomb"))
		{
			_theBlockColor = BlockColor.Bomb;
		}
		else if(_name.Contains("mystery"))
		{
			_theBlockColor = BlockColor.Mystery;
		}
		else if(_name.Contains("Metal"))
		{
			_theBlockColor = BlockColor.Metal;
		}
		else if(_name.Contains("Burnt"))
		{
			_theBlockColor = BlockColor.Burnt;
		}
		else if(_name.Contains("Glass"))
		{
			_theBlockColor = BlockColor.Glass;
		}
		else
		{
			throw new UnityException("Didn't have a color");
		}
	}

	private void CheckWhichShapeItIs()
	{
		if(_name.Contains("dead"))
		{
			_theBlockShape = BlockShape.Dead;
		}
		else if(_name.Contains("Circle"))
		{
			_theBlockShape = BlockShape.Circle;
		}
		else if(_name.Contains("Moon"))
		{
			_theBlockShape = BlockShape.Moon;
		}
		else if(_name.Contains("Swirl"))
		{
			_theBlockShape = BlockShape.Swirl;
		}
		else if(_name.Contains("Triangle"))
		{
			_theBlockShape = BlockShape.Triangle;
		}	
		else if(_name.Contains("Dot"))
		{
			_theBlockShape = BlockShape.Dot;
		}
		else if(_name.Contains("bomb"))
		{
			_theBlockShape = BlockShape.Bomb;
		}
		else if(_name.Contains("Bomb"))
		{
			_theBlockShape = BlockShape.Bomb;
		}
		else if(_name.Contains("mystery"))
		{
			_theBlockShape = BlockShape.Mystery;
		}
		else if(_name.Contains("Metal"))
		{
			_theBlockShape = BlockShape.Metal;
		}
		else if(_name.Contains("Glass"))
		{
			_theBlockShape = BlockShape.Glass;
		}
		else if(_name.Contains("Burnt"))
		{
			_theBlockShape = BlockShape.Burnt;
		}
		else
		{
			throw new UnityException("Didn't have a shape");
		}
	}

    private void SetBlockColourScheme()
    {
		switch(_theBlockColor)
		{
			case BlockColor.Green:
			case BlockColor.Red:
			case BlockColor.Purple:
			case BlockColor.Yellow:
			case BlockColor.Blue:
				
				// Only the five plain colours are retextured, and their model must have a child
				// named Mesh. renderer.material gives this renderer its own material copy, so
				// other blocks are unaffected.
				Transform mesh = _child.transform.Find("Mesh");

				mesh.renderer.material.mainTexture = BlockColourScheme.GetProperTexture(_theBlockColor, _theBlockShape);
				
			break;	
		}
    }

	#endregion
}
