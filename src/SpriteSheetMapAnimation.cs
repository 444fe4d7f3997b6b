using UnityEngine;

[System.Serializable]
public class SpriteSheetMapAnimation : MonoBehaviour
{
	public	bool					lockScale = false;
	public	bool					flipX = false;
	public	bool					flipY = false;

	public	string					defaultAnimName = "";

	public	Texture[]			    textureSheetList;			// used to lookup animations (uv rects)

	public	SpriteAnimData[]		animationList;			// array of all animations in this set

	private	bool					frame1Set = false;		// makes sure we grab the frame data first from the first image that doesn't have a null sheet
	private	FrameData				frame1;					// first frame, used to determine pivot offset

	private	SpriteAnimData			animActive = null;		// current animation (can be null)
	private	Texture					animActiveTex = null;	// texture of the anim that is currently active
	private	Material				animMaterial;			// material that will be slid-around
	private	Transform				xform;					// transform of our game object
	private	Vector3					origPos;				// original pos (used as a base to move our order)

	public GameObject				attachedGameObject = null;

	private	Vector2					v2PixelZoomScale;

	/////////////
	// overrides
	public virtual void Start()
	{
		xform = gameObject.transform;
		origPos = xform.position;

		v2PixelZoomScale = new Vector2(0.008203125f, 0.008203125f);

		RemapSprite();
	}
	public virtual void SetPosition(Vector3 pos) { origPos = pos; }
	public virtual Vector3 GetPosition() { return(origPos); }

	public virtual void Update()
	{
		// An animation none of whose sprites were found has no frame to advance to.
		if (animActive == null || animActive.frameCount < 1)
			return;

		// grab delta time and adjust for negatives
		float fDT = Time.deltaTime;
		// A zero delta (paused or first frame) is replaced by roughly one 30 fps frame so the
		// animation still moves.
		if (fDT == 0.0f)
			fDT = 0.0333f;

		// subtract dt from timer
		float fTimer = animActive.animFrameTimer - fDT;
		animActive.animFrameTimer = fTimer;

		// Each pass consumes one frame time, so a long hitch advances several frames in one Update
		// instead of skipping time; a zero frame time would make this loop forever, which
		// RemapSprite prevents by clamping playbackFPS to at least 0.1.
		while (fTimer < 0)
		{
			// subtract fractional amounts
			animActive.animCurFrame++;						// advance to next frame
			// When the frame index wraps to 0, one loop is used up; a loopCount of 0 goes negative
			// here and never equals 0 below, so that animation loops forever.
			if (animActive.animCurFrame >= animActive.frameCount)			// roll over frames
			{
				animActive.animCurFrame = 0;
				animActive.animCurLoop = animActive.animCurLoop-1;		// decrement playback counter
			}

			// Increment timer. Note that we take the current negative timer and just add another timeframe stretch to it.  Otherwise little fractions
			//	won't be accounted for and it'll be very slightly off when doubling-up.
			animActive.animFrameTimer = animActive.animFrameTimer + animActive.animFrameTime;			// reset timer to fresh timing
			fTimer = animActive.animFrameTimer;

			// Chain animation?
			if (animActive.animCurLoop == 0)
			{
				// Chaining resets the new animation's timer to one full frame time, and the
				// leftover negative time is added so the overshoot carries into the chained
				// animation.
				if (!string.IsNullOrEmpty(animActive.chainToAnim))	// cut dead if this is not set (an unset chain is serialized empty, not null)
				{
					fTimer = fTimer - animActive.animFrameTime;			// take back the frame time added above, so only the overshoot carries
					PlayAnimationByName(animActive.chainToAnim);
					animActive.animFrameTimer = fTimer + animActive.animFrameTimer;
					fTimer = animActive.animFrameTimer;						// update timer since we're about to use it

				}
				else
				{			// stop if ENTIRE LOOP WASN'T COMPLETE (we should shutoff if this is 1, so we end on the last frame)
					// With no chain the animation stops and stays on the last frame shown, because
					// the wrapped frame 0 is never mapped.
					SetActiveAnim(null);				// shutoff current anim
					fTimer = 0;							// force 'while' above to exit since we've stopped
				}
			}
			else
			{
				// Frame is mapped only while still looping; index is already wrapped into range
				// above.
				MapSpriteFromFrame(animActive.animListFrames[animActive.animCurFrame]);
			}
		}
	}
	/// <summary>
	/// Passing null stops animation without touching the material, so the sprite keeps its current
	/// frame.
	/// </summary>
	public virtual void SetActiveAnim(SpriteAnimData anim)
	{
		if (anim != null)
		{
			anim.animCurLoop = anim.loopCount;			// reset animation loop count
			anim.animCurFrame = 0;						// reset back to first frame in case we race into a coder-forced stop
			anim.animFrameTimer = anim.animFrameTime;				// prime first frame to be on-screen for the specified time
		}

		animActive = anim;

		if (animActive != null)	// NOTE: May be set to NULL to halt animations without stopping playback and shutting everything down
		{
			// An empty frame list (not built yet, or no sprite names matched) has no frame 0 to map.
			FrameData fd = (animActive.animListFrames.Length > 0) ? animActive.animListFrames[animActive.animCurFrame] : null;
			if (fd != null)		// NOTE: 'null' textures are allowed due to the fact that we only have a range of sheets, not a list
				MapSpriteFromFrame(fd);
		}
	}

	public virtual void PlayAnimationByName(string name)
	{
		Debug.Log("Play Anim By Name:" + name + "...");
		foreach (SpriteAnimData anim in animationList)
		{
			if (anim.name == name)
			{
				SetActiveAnim(anim);

				// Only named plays are recorded so the replay can call this method again by name;
				// trigger and collision plays are not recorded here.
				if (VCRManager.IsRecordMode())
					VCRRecordingController.ForceRecordSpecialFrame(gameObject.name, name, RecordingObject.NS_SPRITEANIMATOR);

				break;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Only the first animation flagged playOnTrigger is started; later flagged ones are
		// ignored.
		foreach (SpriteAnimData anim in animationList)
		{
			if (anim.playOnTrigger)
			{
				SetActiveAnim(anim);
				break;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		foreach (SpriteAnimData anim in animationList)
		{
			if (anim.playOnCollision)
			{
				SetActiveAnim(anim);
				break;
			}
		}
	}

	/// <summary>
	/// Builds every animation's frame list from sheet entries and picks the default animation, so
	/// it must run after xform is set in Start.
	/// </summary>
	public virtual void RemapSprite()
	{
		Renderer renderer = gameObject.renderer;

		if (!renderer)
			return;

		Material mat = renderer.sharedMaterial;
		if (!mat)
			return;

		animMaterial = mat;

		// validate
		if (animationList.Length < 1)
			return;
		if (textureSheetList.Length < 1)
			return;

		// Anims' frames are calculated by frame ranges.  So we use the first and “framecount” to grab all the names in the range.
		UnityScript.Lang.Array frameList = new UnityScript.Lang.Array();

		// search and find the “first” image from the entire sheet list
		foreach (SpriteAnimData currAnim in animationList)
		{
			frameList.Clear();

			string currNameLower = currAnim.frameOneSpriteName.ToLower();

			// Search for a '_' and chop that up to obtain the start name and the start sprite number.
			int underIdx = currNameLower.LastIndexOf('_');
			// Names need a trailing "_<number>" with a non-empty prefix, e.g. "spin_05" gives
			// prefix "spin_" and start 5; otherwise the animation gets an empty frame list. A
			// non-numeric suffix makes int.Parse throw.
			if (underIdx > 0)
			{
				// pull out number and the raw name
				string rawSpriteName = currNameLower.Substring(0, underIdx + 1);
				int spriteNameNum = int.Parse(currNameLower.Substring(underIdx + 1, currNameLower.Length - underIdx - 1));

				string nextName = null;

				// With start 5 and frameCount 3 this looks up spin_05, spin_06 and spin_07;
				// numbers below 10 are padded to two digits, larger ones are not padded.
				for (int idxAdd = spriteNameNum; idxAdd <= (spriteNameNum + currAnim.frameCount - 1); idxAdd++)
				{
					nextName = rawSpriteName;
					if (idxAdd < 10)
						nextName += "0";
					nextName += idxAdd;														// SpinChickenSheet_00011, etc. (uses idxStart as starting sprite name) (MUST BE SORTED)
					FrameData fdataFound = FindFrameInSheetList(nextName);
					if (fdataFound != null)
					{
						frameList.Push(fdataFound);
						// frame1 is the first frame found across all animations and is the pivot
						// reference every later frame's position offset is measured against.
						if (!frame1Set)
						{
							frame1 = fdataFound;
							frame1Set = true;
						}
					}
				}

			}

			// Setup animation counter info
			currAnim.animCurFrame = 0;
			if (currAnim.playbackFPS < 0.1f)
				currAnim.playbackFPS = 0.1f;
			currAnim.animFrameTime = 1.0f/currAnim.playbackFPS;
			currAnim.animFrameTimer = currAnim.animFrameTime;

			currAnim.animCurLoop = currAnim.loopCount;

			// HACK: We've discovered that we can't cast as "FrameData" - 
			//	instead, we must use a more awkward construct (see below).  Works fine.
			currAnim.animListFrames = frameList.ToBuiltin(typeof(FrameData)) as FrameData[];
			// frameCount is overwritten with the number of frames actually found, so missing
			// sprites shorten the animation.
			currAnim.frameCount = frameList.Count;

			// The default animation starts once its frame list is built.
			if (currAnim.name == defaultAnimName)
				SetActiveAnim(currAnim);
		}

		// frame1 stays unset when no animation's sprites are found, and then nothing is mapped.
		if (frame1Set)
			MapSpriteFromFrame(frame1);
	}

	public virtual FrameData MakeFrameDataFromEntry(SpriteSheetData sheetData, SpriteSheetEntry entry)
	{
		FrameData res = new FrameData();
		// UV offset uses the entry's bottom edge, then flips Y so top-left sheet coordinates
		// become Unity's bottom-left texture space.
		res.v2TexOffset = new Vector2(entry.pos.x/sheetData.size.x, (entry.pos.y+entry.size.y)/sheetData.size.y);
		res.v2TexScale = new Vector2(entry.size.x/sheetData.size.x, entry.size.y/sheetData.size.y);
		res.v2TexOffset.y = 1.0f - res.v2TexOffset.y;		// flip Y for entries that are UPPER-LEFT

		res.v2SizeInPixels = new Vector2(entry.size.x, entry.size.y);
		// At 0.008203125 units per pixel, a 128-pixel wide frame becomes about 1.05 units wide.
		res.v3ObjectScale = new Vector3(entry.size.x*v2PixelZoomScale.x, entry.size.y*v2PixelZoomScale.y, 1.0f);
		// The Y offset is doubled while X is not.
		res.v3PosOffset = new Vector3(entry.offset.x*v2PixelZoomScale.x, entry.offset.y*v2PixelZoomScale.y*2.0f, 0);
		return res;
	}

	public virtual FrameData FindFrameInSheetList(string spriteNameLower)
	{
		FrameData fdataFound = null;									// no entry found (default)
		SpriteSheet sheet = null;

		// Every sheet is searched and no loop exits early, so if several sheets hold the name, the
		// last match wins.
		foreach (Texture tex in textureSheetList)
		{
			// Get texture name, strip it of its extension, and grab texture from SpriteSheetLibrary
			sheet = SpriteSheetManager.GetSpriteSheet(tex.name);
			if (sheet == null || sheet.sheetData.spriteEntries == null)
				continue;		// keep trying for other sheets

			// Now search the sprite sheet and find the frame data
			SpriteSheetEntry entry = FindEntryFromSheetData(sheet.sheetData, spriteNameLower);
			if (entry != null)
			{
				fdataFound = MakeFrameDataFromEntry(sheet.sheetData, entry);
				fdataFound.tex = tex;
			}
		}

		return fdataFound;
	}

	public virtual SpriteSheetEntry FindEntryFromSheetData(SpriteSheetData sheetData, string spriteNameLower)
	{
		int dotIdx = spriteNameLower.LastIndexOf('.');
		if (dotIdx == -1)
			spriteNameLower += ".png";											// assume PNGs if missing - we search for XX000NAME.png, and this assumes ".png"

		foreach (SpriteSheetEntry entry in sheetData.spriteEntries)
		{
			string testNameLower = entry.name.ToLower();
			if (testNameLower == spriteNameLower)
				return entry;
		}

		return null;
	}

	public virtual void MapSpriteFromFrame(FrameData frameData)
	{
		// Nothing is mapped until RemapSprite has found a renderer with a shared material.
		if (animMaterial == false)		// detect initialization with some dummy data from the editor
			return;

		// The material is shared, so these texture changes affect every renderer using it.
		if (animMaterial.mainTexture != frameData.tex)
			animMaterial.mainTexture = frameData.tex;

		animMaterial.mainTextureOffset = frameData.v2TexOffset;
		animMaterial.mainTextureScale = frameData.v2TexScale;

		// set scale if it's not locked
		if (!lockScale)
		{
			Vector3 v3FrameScale = frameData.v3ObjectScale;
			if (flipX)
				v3FrameScale.x = -Mathf.Abs(v3FrameScale.x);
			if (flipY)
				v3FrameScale.y = -Mathf.Abs(v3FrameScale.y);
			xform.localScale = v3FrameScale;
		}
		
		
		// When attached, the base position follows the other object each time a frame is mapped.
		if(attachedGameObject)
			origPos  = attachedGameObject.transform.position;

		// Positions are relative to frame1's offset, so the first frame sits exactly at origPos;
		// flipping X mirrors the offset.
		if (flipX)
			xform.position = origPos - (frameData.v3PosOffset - frame1.v3PosOffset);		// update pos from tag offsets (subtract the first frame)
		else
			xform.position = origPos + (frameData.v3PosOffset - frame1.v3PosOffset);		// update pos from tag offsets (subtract the first frame)
	}
}
