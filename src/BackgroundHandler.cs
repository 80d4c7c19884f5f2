/*
 * Drives the camera background color from the player's distance and spawns background objects from
 * a pool. Start sets the first color, instantiates one copy of each _bgObjects prefab as the pool,
 * then calls reset to line the color cycle up with the current distance. Each Update blends toward
 * the next color across every _distanceForEachColor span, fades toward black during a boss, and
 * publishes _nightScale.
 */
using UnityEngine;

[System.Serializable]

public class BackgroundHandler 			 : MonoBehaviour
{
	public Color[]				_bgColors;				
	public int 					_distanceForEachColor = 100;
	public int					_duskIndex;
	public int					_dawnIndex;

	Camera						_cam;
	int							_nextColorIndex = 1;
	Color						_currentColor;
	int							_currentDistState;
	Sprite[]					_sprites;
	float						_bgObjectTimer;
	Quaternion					_flatRotation;
	float[]						_spawnDepths;
	
	public Transform[]			_bgObjects;				
	public Transform			_spawner;
	
	float						_bossFader;
	bool						_boss;

	public static Sprite[]		_waves;
	public static float			_nightScale;



	float 						_areaCounter;
	public float				_areaTransitionTime;
	public float				_distanceBetweenAreas;
	int							_currentArea;
	public int 					_numberOfAreas;
	
	BackgroundObjectRandomizer[]  _backgroundObjectRandomizers;
   
   	/// <summary>
   	/// Allocates the shared four-slot array on first use, so i must be 0 to 3.
   	/// </summary>
   	public static void addWave(Sprite s,int i)
	{
		if(_waves == null ||_waves.Length < 1)
			_waves = new Sprite[4];
		
		_waves[i]= s;
	}

	public virtual void Start ()
	{
		_cam = Camera.main;

		_currentColor = _bgColors[0];
		_cam.backgroundColor = _currentColor;

		GameObject obj = GameObject.Find( " SpriteManager" );
		SpriteManager spriteManager = obj.GetComponent("LinkedSpriteManager") as SpriteManager;
	
		_flatRotation = Quaternion.Euler(90,180,0);
	
		Messenger.instance.Listen("boss",this);

		if(Player.TEN_WAVES_MODE)
			_distanceForEachColor = 40;

		int l = _bgObjects.Length;
		_backgroundObjectRandomizers = new BackgroundObjectRandomizer[l];
		for(int i = 0; i < l;i ++)
		{
			Transform obs = Instantiate(_bgObjects[i],new Vector3(0,10,0),Quaternion.identity) as Transform;
			_backgroundObjectRandomizers[i] = obs.gameObject.GetComponent(typeof(BackgroundObjectRandomizer)) as BackgroundObjectRandomizer;
		}
		// Runs after _cam is set because reset reads its background color.
		reset();
	}
	
	
	public virtual void _Boss(MessageBoss message)
	{
		_boss = message._on;
	}
	
	

	public virtual void Update () 
	{
		_bgObjectTimer -= Player.REAL_DELTA_X;
		
		if(_bgObjectTimer < 0)
		{
			_currentArea = Mathf.FloorToInt(Player.DISTANCE/_distanceBetweenAreas)%_numberOfAreas;

			createNewObject();
			// This is the int overload, so the next spawn waits 2 to 11 units of
			// Player.REAL_DELTA_X.
			_bgObjectTimer = Random.Range(2,12);
		}
		// Fraction of the way through the current color span; for example, distance 250 with spans
		// of 100 gives 0.5.
		float colorLerp = (Player.DISTANCE%_distanceForEachColor)*1f/(_distanceForEachColor*1f);
		
		
		if(Player.DISTANCE >= _currentDistState * _distanceForEachColor)
			nextColorState();
		
		_cam.backgroundColor = Color.Lerp(_currentColor,_bgColors[_nextColorIndex],colorLerp);


		if(_bossFader != 0 || _boss)
		{
			// The fader climbs to 1 over one second while the boss is on and falls back
			// afterwards; once it reaches 0, this block stops running.
			if(_boss)
				_bossFader += Time.deltaTime;
			else
				_bossFader -= Time.deltaTime;
			
			_bossFader = Mathf.Clamp(_bossFader,0,1);
			_cam.backgroundColor = Color.Lerp(_cam.backgroundColor,Color.black,_bossFader);
		}


		// _nightScale is 0 outside the dusk-to-dawn range and 1 strictly inside it; on the dusk
		// and dawn segments it ramps with the distance left in the span.
		if(_nextColorIndex < _duskIndex ||_nextColorIndex > _dawnIndex)
		{
			_nightScale = 0;
		}
		else
		{
			if(_nextColorIndex == _duskIndex)
			{
				_nightScale = 1 - (_currentDistState * _distanceForEachColor - Player.DISTANCE)/_distanceForEachColor;
			}
			else if(_nextColorIndex == _dawnIndex)
			{
				_nightScale = (_currentDistState * _distanceForEachColor - Player.DISTANCE)/_distanceForEachColor;
			}
			else
				_nightScale = 1;
		}
	}
		
	public virtual void reset ()
	{
		if(!_boss)
			_currentColor = _cam.backgroundColor;
		
		// For example, distance 250 with spans of 100 gives state 3, so the next switch happens at
		// 300.
		_currentDistState = Mathf.FloorToInt(Player.DISTANCE/_distanceForEachColor) + 1;

		_nextColorIndex = _currentDistState % _bgColors.Length;
	}

	public virtual void nextColorState()
	{
		_currentDistState ++;
		
		_currentColor = _bgColors[_nextColorIndex];
		
		_nextColorIndex = ++_nextColorIndex % _bgColors.Length;
	}

	public virtual void createNewObject()
	{
		int area = _currentArea;
		
		// In the last _areaTransitionTime of an area span, this randomly keeps the area or takes
		// the next one, which mixes objects near boundaries.
		if(!(Player.DISTANCE%_distanceBetweenAreas <= _distanceBetweenAreas -  _areaTransitionTime))
			area = (area + Mathf.RoundToInt(Random.value))%_numberOfAreas;


		int l = _backgroundObjectRandomizers.Length;

		// Picks a random pool slot from 0 to l-1; if that slot is taken, the loop scans the rest
		// circularly and spawns nothing when every slot is active.
		int first = Mathf.FloorToInt(Random.Range(0,l-.001f));
		
		if(_backgroundObjectRandomizers[first].gameObject.active)
		{
			for(int i = 1; i < l; i ++)
			{
				int index = (i+first)%l;
				if(!_backgroundObjectRandomizers[index].gameObject.active)
				{
					_backgroundObjectRandomizers[index].gameObject.active = true;
					_backgroundObjectRandomizers[index].init(area,_spawner.position.x);
					break;
				}
			}
		}
		else
		{
			_backgroundObjectRandomizers[first].gameObject.active = true;
			_backgroundObjectRandomizers[first].init(area,_spawner.position.x);
		}
	}
}
