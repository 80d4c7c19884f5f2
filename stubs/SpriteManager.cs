// Stand-in for the SpriteManager sprite library (SpriteManager, LinkedSpriteManager,
// Sprite, UVAnimation), which is outside code. Written from the scripts' calls only.
// It draws nothing: it keeps the state the scripts set and read, and plays UV animations.
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour {
	public const int ATLAS_SIZE = 2048;

	// Initialised here, not in Awake: scripts add sprites from their own Awake.
	List<Sprite> _sprites = new List<Sprite>();

	// Draw order: the first is drawn first (at the back), the last in front.
	public IList<Sprite> sprites { get { return _sprites.AsReadOnly(); } }

	public Sprite AddSprite (GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded) {
		Sprite s = new Sprite(this, client, billboarded);
		s.SetSizeXY(width, height);
		s.lowerLeftUV = PixelCoordToUVCoord(leftPixelX, bottomPixelY);
		s.uvDimensions = PixelSpaceToUVSpace(new Vector2(pixelWidth, pixelHeight));
		_sprites.Add(s);
		return s;
	}

	// Width is size; height keeps the pixel frame's proportion.
	public Sprite AddSprite (GameObject client, float size, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded) {
		return AddSprite(client, size, size * pixelHeight / pixelWidth, leftPixelX, bottomPixelY, pixelWidth, pixelHeight, billboarded);
	}

	public Vector2 PixelCoordToUVCoord (int x, int y) {
		return new Vector2((float)x / ATLAS_SIZE, (float)y / ATLAS_SIZE);
	}

	public Vector2 PixelCoordToUVCoord (Vector2 xy) {
		return new Vector2(xy.x / ATLAS_SIZE, xy.y / ATLAS_SIZE);
	}

	public Vector2 PixelSpaceToUVSpace (Vector2 xy) {
		return new Vector2(xy.x / ATLAS_SIZE, xy.y / ATLAS_SIZE);
	}

	public void MoveToFront (Sprite s) {
		if (_sprites.Remove(s))
			_sprites.Add(s);
	}

	public void MoveToBack (Sprite s) {
		if (_sprites.Remove(s))
			_sprites.Insert(0, s);
	}

	public void MoveBehind (Sprite s, Sprite other) {
		Move(s, other, 0);
	}

	public void MoveInfrontOf (Sprite s, Sprite other) {
		Move(s, other, 1);
	}

	// Leaves the order alone if either sprite is not in this manager.
	void Move (Sprite s, Sprite other, int after) {
		if (s == other || !_sprites.Contains(other) || !_sprites.Remove(s))
			return;
		_sprites.Insert(_sprites.IndexOf(other) + after, s);
	}

	public void RemoveSprite (Sprite s) {
		_sprites.Remove(s);
	}

	public virtual void Update () {
		float dt = Time.deltaTime;
		for (int i = 0; i < _sprites.Count; i++)
			_sprites[i].Tick(dt);
	}
}

// Its sprites follow their client's transform (client.transform); as nothing is drawn,
// there is nothing to copy.
public class LinkedSpriteManager : SpriteManager {
}

public class Sprite {
	public SpriteManager manager;
	public GameObject client;
	public bool hidden;
	public Vector2 lowerLeftUV;
	public Vector2 uvDimensions;

	List<UVAnimation> _anims = new List<UVAnimation>();
	UVAnimation _curAnim;
	bool _playing;
	bool _billboarded;
	float _width, _height;
	Vector3 _offset;

	public Color color { get; private set; }

	internal Sprite (SpriteManager manager, GameObject client, bool billboarded) {
		this.manager = manager;
		this.client = client;
		_billboarded = billboarded;
		color = Color.white;
	}

	public void SetColor (Color c) {
		color = c;
	}

	public void SetSizeXY (float w, float h) {
		_width = w;
		_height = h;
	}

	public void SetOffset (Vector3 o) {
		_offset = o;
	}

	public void AddAnimation (UVAnimation anim) {
		_anims.Add(anim);
	}

	// Frames side by side, starting with the sprite's own frame and going right.
	public UVAnimation AddAnimation (string name, int frameCount, float fps, int loopCycles) {
		Vector2[] frames = new Vector2[frameCount];
		for (int i = 0; i < frameCount; i++)
			frames[i] = new Vector2(lowerLeftUV.x + i * uvDimensions.x, lowerLeftUV.y);
		return AddAnimation(name, frames, fps, loopCycles);
	}

	public UVAnimation AddAnimation (string name, Vector2[] frames, float fps, int loopCycles) {
		UVAnimation anim = new UVAnimation();
		anim.name = name;
		anim.frames = frames;
		anim.framerate = fps;
		anim.loopCycles = loopCycles;
		_anims.Add(anim);
		return anim;
	}

	public void PlayAnim (string name) {
		UVAnimation anim = _anims.Find(a => a.name == name);
		if (anim != null)
			PlayAnim(anim);
	}

	public void PlayAnim (UVAnimation anim) {
		_curAnim = anim;
		anim.Reset();
		_playing = true;
		if (anim.frames.Length > 0)
			lowerLeftUV = anim.frame;
	}

	public void PauseAnim () {
		_playing = false;
	}

	public void StepAnim (float seconds) {
		if (_curAnim == null || _curAnim.frames.Length == 0)
			return;
		if (!_curAnim.Step(seconds))
			_playing = false;
		lowerLeftUV = _curAnim.frame;
	}

	internal void Tick (float dt) {
		if (_playing)
			StepAnim(dt);
	}
}

public class UVAnimation {
	public string name;
	public Vector2[] frames = new Vector2[0];
	public float framerate;
	// -1 loops for ever, 0 plays once and stops on the last frame, n repeats n more times.
	public int loopCycles;

	int _frame;
	int _cycles;
	float _timer;

	public Vector2 frame { get { return frames[_frame]; } }

	// Cells row by row from start: left to right, then the next row below.
	public void BuildUVAnim (Vector2 start, Vector2 cellSize, int columns, int rows, int totalCells, float fps) {
		frames = new Vector2[totalCells];
		for (int i = 0; i < totalCells; i++)
			frames[i] = new Vector2(start.x + (i % columns) * cellSize.x, start.y - (i / columns) * cellSize.y);
		framerate = fps;
	}

	public void Reset () {
		_frame = 0;
		_cycles = 0;
		_timer = 0;
	}

	// Advances by seconds; false once it has stopped on its last frame.
	public bool Step (float seconds) {
		if (framerate <= 0)
			return true;
		float spf = 1f / framerate;
		_timer += seconds;
		while (_timer >= spf - 0.0001f) {
			_timer -= spf;
			if (_frame + 1 < frames.Length)
				_frame++;
			else if (loopCycles < 0 || _cycles < loopCycles) {
				_frame = 0;
				_cycles++;
			} else {
				_timer = 0;
				return false;
			}
		}
		return true;
	}
}
