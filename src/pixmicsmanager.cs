/*
 * Runs a touch-driven image compositor in which three stacked slices each show a vertical band of
 * an image, with band edges set by the y positions of two controlBars. FingerGestures events,
 * subscribed in OnEnable, drive it: swipes cycle a slice's image, drags pan a slice's texture,
 * move a slider, scroll a wrapping thumbnail strip, or carry a thumbnail's texture on the floater
 * onto a slice, and pinches widen a slice. Drag and pinch state is set at begin, read on move and
 * cleared on end. ImageReset reapplies slice layout after each change, and Update gives the strip
 * decaying scroll momentum.
 */
using UnityEngine;

public class pixmicsmanager : MonoBehaviour {
	
	//the size of the screen
	public  int x;
	public int y;
	
	/// <summary>
	/// World points near the top-right and bottom-right screen corners, nudged by fixed offsets in
	/// Start; thumbnails are laid out downward from topRight.
	/// </summary>
	public Vector3 topRight;
	public Vector3 bottomRight;
	
	//The floater that shows when you're dragging from the thumbnails
	public GameObject floater;
	
	//how high each slice is
	public float[] sliceHeight;
	
	//these are the slices in the main view
	public GameObject[] slices;
	
	
	
	//This is the prefab for the thumbnails
	public GameObject thumbnailPrefab;
	
	public Texture2D[] warningImages;
	
	//An array for all the images
	public Texture2D[] images;
	
	public Texture2D newTexture;
	//An array for the images in each slice
	
	public int[] sliceImgNum;

	/// <summary>
	/// Slice index parsed from the name of the most recently swiped slice.
	/// </summary>
	public int swipeSliceNum;
	//Variable for the timer
	public float timer = 0;
	
	
	//For dragging the slices
	public bool draggingSlice;
	/// <summary>
	/// Index of the slice being panned, parsed from its object name at drag begin.
	/// </summary>
	public int dragSliceNum;
	public Vector3 startDragPos;
	public Vector3 currentDragPos;
	public Vector3 startDragOffset;
	public Vector3 totalDragDistance;

	/// <summary>
	/// True from a pinch begin on a slice until pinch end; pinch moves rescale only while it is
	/// set.
	/// </summary>
	public bool scaling;
	public float pinchDistance;
	public int pinchSliceNum;
	public float startPinchDistance;
	/// <summary>
	/// Slice scale captured at pinch begin, so pinch moves add to it rather than compounding frame
	/// to frame.
	/// </summary>
	public Vector3 oldScale;
	public int pressSliceNum;

	/// <summary>
	/// Two dividers whose world y values split the view into the three slice bands; slice heights
	/// stay positive only while 0 &lt; bar0.y &lt; bar1.y &lt; 1.
	/// </summary>
	public GameObject[] controlBars;

	
	public bool draggingSlider;
	
	/// <summary>
	/// Per-slice pan accumulated while dragging a slice, added to its UV offset in ImageReset and
	/// zeroed when a swipe changes that slice's image.
	/// </summary>
	public Vector3[] textureDragOffset;
	
	public bool[] changeImage;
	
	/// <summary>
	/// Set when a drag starts on a thumbnail and kept only while the drag stays mostly vertical;
	/// otherwise the drag switches to draggingFloater.
	/// </summary>
	public bool draggingThumbs;
	public GameObject draggingThumbObj;
	
	public GameObject thumbSliderObj;
	public GameObject draggingSliderObj;
	
	public GameObject[] thumbs;
	public bool draggingFloater = false;
	public GameObject draggedThumb;
	
	public Vector3 flipStartPos;
	public Vector3 flipEndPos;
	
	/// <summary>
	/// Strip scroll per frame in world units; it follows the finger while scrolling and then decays
	/// in Update, giving momentum.
	/// </summary>
	public float flipSpeed;
	
	/// <summary>
	/// Each subscription is paired with a removal in OnDisable so the static events stop calling
	/// this manager once it is disabled.
	/// </summary>
	public void OnEnable ()
	{
		FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
		FingerGestures.OnSwipe += FingerGestures_OnSwipe;
		FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
		FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;
	}

	public void OnDisable ()
	{
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
		FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
		FingerGestures.OnPinchBegin -= FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
		FingerGestures.OnPinchEnd -= FingerGestures_OnPinchEnd;
	}

	public void FingerGestures_OnTap(Vector2 fingerPos)
	{
		GameObject hitObj = PickObject(fingerPos);
		if (hitObj != null && hitObj.name == "pics")
		{
		}
	}

	/// <summary>
	/// Chooses the drag mode from the object under startPos; tags slice, slider and thumb each set
	/// their own flag, and any other hit starts no mode.
	/// </summary>
	public void FingerGestures_OnDragBegin (Vector2 fingerPos, Vector2 startPos)
	{
		//Raycast to see what object we're dragging
		GameObject hitObj = PickObject(startPos);
		if (hitObj == null)return;
		
		if (hitObj.tag == "slice")
		{
			// Slice objects must be named with their index into slices; int.Parse throws on any
			// other name.
			dragSliceNum = int.Parse(hitObj.name);
			draggingSlice = true;
			startDragOffset = slices[dragSliceNum].transform.position;
			startDragPos = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, -Camera.main.transform.position.z));
			currentDragPos =startDragPos;
		}
		
		//if dragging slider
		if (hitObj.tag == "slider")
		{	
			draggingSlider = true;
			draggingSliderObj = hitObj;
		}
		
		
		// if you're dragging the thumbs
		
		if (hitObj.tag == "thumb")
		{	
			draggingThumbs = true;
			draggingThumbObj = hitObj;
			startDragPos = Camera.main.ScreenToWorldPoint(new Vector3(startPos.x, startPos.y, -Camera.main.transform.position.z));
			currentDragPos =startDragPos;
		}
	}

	/// <summary>
	/// Takes diff as previous minus current world position, so moving the finger up gives a
	/// negative diff.y; each active mode consumes it, and ImageReset runs after every move.
	/// </summary>
	public void FingerGestures_OnDragMove (Vector2 fingerPos, Vector2 delta)
	{
		
		Vector3 oldDragPos = currentDragPos;
		
		currentDragPos = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, -Camera.main.transform.position.z));
		
		Vector3 diff = oldDragPos - currentDragPos;
		if (draggingSlice)
		{
			totalDragDistance +=diff;
			float sliceY = slices[dragSliceNum].transform.position.y;
			
			// Panning is stored as a texture offset rather than moving the slice; ImageReset
			// applies it.
			textureDragOffset[dragSliceNum]+=diff;
		}
		
		
		//slider code
		if (draggingSlider)
		{
			// The slider follows only the finger's y, pinned at x 0 and z 0.
			draggingSliderObj.transform.position = new Vector3(0,currentDragPos.y,0);
		}
		
		
		//if dragging the thumbnails
		if (draggingThumbs)
		{	
			currentDragPos = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, -Camera.main.transform.position.z));
			// A drag within about 26 degrees of vertical scrolls the strip; any other direction
			// turns it into a floater drag.
			Vector3 direction = Vector3.Normalize(startDragPos - currentDragPos );
			if (direction.y > 0.9f  || direction.y < -0.9f)
			{
				// Eases flipSpeed toward 1.5 times this move so the strip keeps coasting in Update
				// after release.
				flipSpeed = Mathf.Lerp(flipSpeed, diff.y*1.5f, Time.deltaTime*10);
				print(diff.y);
				
				//Slide the thumbnails
				float temp1 = 0;
				for(int i=0;i<thumbs.Length;i++)
				{
					// Moving by -diff.y makes the thumbnails follow the finger.
					thumbs[i].transform.position += new Vector3(0,-diff.y,0);
					// A thumbnail pushed above the first slot reappears above the end slot by the
					// same overshoot: with flipStartPos.y 1.0 and flipEndPos.y -0.05, one at 1.03
					// moves to -0.02.
					if (thumbs[i].transform.position.y > flipStartPos.y)
					{
						temp1 = thumbs[i].transform.position.y-flipStartPos.y;
				
						thumbs[i].transform.position = new Vector3(thumbs[i].transform.position.x,flipEndPos.y+temp1,thumbs[i].transform.position.z);
					}
					
					if (thumbs[i].transform.position.y < flipEndPos.y)
					{
						print(temp1);
						// One pushed below the end reappears below the first slot by the same
						// overshoot.
						float temp2 = flipEndPos.y-thumbs[i].transform.position.y;
						
						thumbs[i].transform.position = new Vector3(thumbs[i].transform.position.x,flipStartPos.y-temp2,thumbs[i].transform.position.z);
					}
				}
			}
			else 
			{
				// The switch is one-way for this drag: from here the floater carries the touched
				// thumbnail's texture until drag end.
				draggingThumbs = false;
				draggingFloater = true;
				
				// Cuts most of the momentum so the strip nearly stops when a thumbnail is picked
				// up.
				flipSpeed*=0.1f;
				
				floater.renderer.material.mainTexture = draggingThumbObj.renderer.material.mainTexture;
			}
		
		}
		
		if (draggingFloater)
		{
			// The floater tracks the finger, offset 0.2 in negative z.
			floater.transform.position = currentDragPos+new Vector3(0,0,-0.2f);
			
			GameObject hitObj = PickObject(fingerPos);
			if (hitObj != null && hitObj.tag == "slice")
			{
				int sliceNo = int.Parse(hitObj.name);
			}
		}
		
		ImageReset();

	}

	/// <summary>
	/// Ends whichever mode is active, then clears all shared drag vectors so the next drag starts
	/// from zero.
	/// </summary>
	public void FingerGestures_OnDragEnd (Vector2 fingerPos)
	{
		
		
		if (draggingSlice)
		{
			draggingSlice = false;
			
			float sliceY = slices[dragSliceNum].transform.position.y;
		
			totalDragDistance = new Vector3(0,0,0);
			startDragOffset = new Vector3(0,0,0);
		}
		
		
		if (draggingThumbs)
		{

			floater.transform.position = new Vector3(0,0,10);
			draggingThumbs = false;
		
		}
		
		if (draggingSlider)
		{
			draggingSlider = false;
		}
		
		
		if (draggingFloater)
		{
			// A slice under the finger takes the floater's texture; a drop elsewhere changes no
			// slice.
			GameObject hitObj = PickObject(fingerPos);
			if (hitObj != null) print (hitObj.name);
			if (hitObj != null && hitObj.tag == "slice")
			{
				int sliceNo = int.Parse(hitObj.name);
				slices[sliceNo].renderer.material.mainTexture = floater.renderer.material.mainTexture;
			}
			
			// Moves the floater 10 units above the last drag point in y.
			floater.transform.position = currentDragPos+new Vector3(0,10,-0.2f);
			
			draggingFloater = false;
		
		}
		
		totalDragDistance = new Vector3(0,0,0);
		startDragOffset = new Vector3(0,0,0);
		startDragPos = new Vector3(0,0,0);
		currentDragPos =new Vector3(0,0,0);


	}

	public void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		// Swipes are ignored until timer, counted down in Update, goes negative; each accepted
		// swipe sets it to 0.1 seconds.
		if (timer>=0)return;
		
		//Raycast to see what object we're dragging
		GameObject hitObj = PickObject(startPos);
		
		if (hitObj != null && hitObj.tag == "slice")
		{
			
			timer = 0.1f;	//this is so that the function doesn't have to wait for like 2 seconds till the next swipe
			swipeSliceNum = int.Parse(hitObj.name);
		
			//swiped right
			if (direction == FingerGestures.SwipeDirection.Right )
			{
				// Wraps around images: with 4 images, index 3 swiped right becomes 0, and index 0
				// swiped left becomes 3.
				if (sliceImgNum[swipeSliceNum] < images.Length-1)
					sliceImgNum[swipeSliceNum]++;
				else
					sliceImgNum[swipeSliceNum] = 0;
			}
			

			//swiped left
			if (direction == FingerGestures.SwipeDirection.Left)
			{
				if (sliceImgNum[swipeSliceNum] > 0)
					sliceImgNum[swipeSliceNum]--;
				else
					sliceImgNum[swipeSliceNum] = images.Length-1;
			}

			// Puts the slice back at x 0 and z 0 and clears its pan so the new image starts
			// unshifted.
			hitObj.transform.position = new Vector3(0,hitObj.transform.position.y,0);
			int j =  sliceImgNum[swipeSliceNum];
			newTexture = images[j];
			hitObj.renderer.material.mainTexture = newTexture;
			textureDragOffset[swipeSliceNum] = new Vector3(0,0,0);
			
			ImageReset();
		}
	}

	/// <summary>
	/// Only the first finger is tested, so a pinch scales a slice only when that finger starts on
	/// one.
	/// </summary>
	public void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		GameObject hitObj = PickObject(fingerPos1);
		
		
		if (hitObj != null && hitObj.tag == "slice")
		{
			oldScale = hitObj.transform.localScale;
			pinchSliceNum = int.Parse(hitObj.name);
			scaling = true;
			
			Vector3 newPinchPos1 = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos1.x, fingerPos1.y, -Camera.main.transform.position.z));
			Vector3 newPinchPos2 = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos2.x, fingerPos2.y, -Camera.main.transform.position.z));
			pinchDistance = Vector3.Magnitude(newPinchPos1 - newPinchPos2);
			startPinchDistance = pinchDistance;
		}
	}

	public void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if (scaling == true)
		{
			float oldPinchDistance = pinchDistance;
			Vector3 newPinchPos1 = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos1.x, fingerPos1.y, -Camera.main.transform.position.z));
			Vector3 newPinchPos2 = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos2.x, fingerPos2.y, -Camera.main.transform.position.z));
			pinchDistance = Vector3.Magnitude(newPinchPos1 - newPinchPos2);
			
			// Measured from the start distance, not frame to frame: start 0.5 and now 0.7 give
			// addScale 0.3, so x becomes oldScale.x + 0.3; only width changes.
			float addScale = (pinchDistance - startPinchDistance) *1.5f;
			print (addScale);
			slices[pinchSliceNum].transform.localScale = new Vector3 (oldScale.x + addScale,oldScale.y,oldScale.z);
		}
		

	}

	public void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		scaling = false;
	}

	public void FingerGestures_OnLongPress(Vector2 fingerPos)
	{
	}


	public GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		
		// Returns null when nothing is hit.
		return Physics.Raycast(ray, out hit)? hit.collider.gameObject : null;
	}




	/// <summary>
	/// Builds the strip only when no object named thumb2 exists; thumbnails stack downward from
	/// topRight 0.21 apart, rotated 180 degrees about y, with thumbnail i showing images[i], so
	/// images needs at least as many entries as thumbs.
	/// </summary>
	public void CreateThumbs()
	{
		int i = 0;
		int xOffset = 0;
		float yOffset = 0;
		
		//create the things
		if (!GameObject.Find("thumb2"))	
			for (i = 0; i<thumbs.Length;i++)
			{
				GameObject thumb = (GameObject)Instantiate(thumbnailPrefab,topRight+new Vector3(0,-yOffset,0),Quaternion.Euler(new Vector3(0,180,0)));
				thumb.name = "thumb"+i;
				
				yOffset+=0.21f;
				
				
				Texture2D texture = images[i];
				
				thumb.renderer.material.mainTexture = texture;
				thumbs[i] = thumb;
				
			}
		
		// The first thumbnail's position and the free slot below the last become the wrap limits
		// for strip scrolling, so a wrapped thumbnail takes the slot beside the other end.
		flipStartPos = thumbs[0].transform.position;
		flipEndPos = thumbs[thumbs.Length-1].transform.position+new Vector3(0,-0.21f,0);



	}

	public void UpdateThumbs()
	{
	}


	/// <summary>
	/// Maps world y from 0 to 1 onto texture v from 0 to 1, so each band shows the matching strip
	/// of its image, plus its pan. With bars at 0.3 and 0.7, slice 0 is 0.3 high, slice 1 sits at
	/// 0.3 with height and UV scale 0.4 and UV offset 0.3, and slice 2 sits at 0.7 with height 0.3.
	/// </summary>
	public void ImageReset()
	{
		// The current x scale is kept so a pinch-widened slice stays wide.
		slices[0].transform.localScale = new Vector3(slices[0].transform.localScale.x,controlBars[0].transform.position.y,1);
		Vector2 newScaleY = slices[0].renderer.material.mainTextureScale;
		slices[0].renderer.material.mainTextureScale = new Vector2(newScaleY.x,controlBars[0].transform.position.y);
		slices[0].renderer.material.mainTextureOffset = new Vector2(textureDragOffset[0].x,textureDragOffset[0].y);
		
		slices[1].transform.localScale = new Vector3(slices[1].transform.localScale.x,controlBars[1].transform.position.y - controlBars[0].transform.position.y,1);
		
		slices[1].transform.position = new Vector3(slices[1].transform.position.x,controlBars[0].transform.position.y,0);
		newScaleY = slices[1].renderer.material.mainTextureScale;
		slices[1].renderer.material.mainTextureScale = new Vector2(newScaleY.x,controlBars[1].transform.position.y - controlBars[0].transform.position.y);
		slices[1].renderer.material.mainTextureOffset = new Vector2(0,controlBars[0].transform.position.y)+new Vector2(textureDragOffset[1].x,textureDragOffset[1].y);
		
		
		slices[2].transform.localScale = new Vector3(slices[2].transform.localScale.x,1 - controlBars[1].transform.position.y,1);
		slices[2].transform.position = new Vector3(slices[2].transform.position.x,controlBars[1].transform.position.y,0);
		
		
		
		newScaleY = slices[2].renderer.material.mainTextureScale;
		slices[2].renderer.material.mainTextureScale = new Vector2(newScaleY.x,1 - controlBars[1].transform.position.y);
		slices[2].renderer.material.mainTextureOffset = new Vector2(0,controlBars[1].transform.position.y)+new Vector2(textureDragOffset[2].x,textureDragOffset[2].y);
	}

	/// <summary>
	/// CreateThumbs runs before any Update, since it sets the wrap limits Update reads; slices are
	/// laid out at full width before the first ImageReset.
	/// </summary>
	public void Start () {
		x = Screen.width;
		y = Screen.height;
		topRight = Camera.main.ScreenToWorldPoint(new Vector3(x, y, -Camera.main.transform.position.z))+new Vector3(-0.094f,0.1f,-0.1f);
		bottomRight = Camera.main.ScreenToWorldPoint(new Vector3(x, 0, -Camera.main.transform.position.z))+new Vector3(-0.094f,-0.2f,-0.1f);
		
		
		CreateThumbs();
		
		
		slices[0].transform.localScale = new Vector3(1,controlBars[0].transform.position.y,1);
		slices[1].transform.localScale = new Vector3(1,controlBars[1].transform.position.y - controlBars[0].transform.position.y,1);
		
		slices[1].transform.position = new Vector3(0,controlBars[0].transform.position.y,0);
		
		slices[2].transform.localScale = new Vector3(1,1 - controlBars[1].transform.position.y,1);
		slices[2].transform.position = new Vector3(0,controlBars[1].transform.position.y,0);
		
		ImageReset();
	}

	public void Update () {
		// Counts down the swipe lock every frame.
		timer -= Time.deltaTime;
		
		if (draggingThumbs == false)
		{
			// Momentum stops once |flipSpeed| falls to 0.001 or below; the thumb2 check skips
			// coasting until the strip exists.
			if (Mathf.Abs(flipSpeed) >0.001f && GameObject.Find("thumb2") != null)
			{
				flipSpeed = Mathf.Lerp(flipSpeed, 0, Time.deltaTime*1);
				float temp = 0;
				for(int i=0;i<thumbs.Length;i++)
				{
					thumbs[i].transform.position += new Vector3(0,-flipSpeed,0);
					if (thumbs[i].transform.position.y > flipStartPos.y)
					{
						temp = thumbs[i].transform.position.y-flipStartPos.y;
				
						thumbs[i].transform.position = new Vector3(thumbs[i].transform.position.x,flipEndPos.y+temp,thumbs[i].transform.position.z);
					}
					
					if (thumbs[i].transform.position.y < flipEndPos.y)
					{
						print(temp);
						float temp2 = flipEndPos.y-thumbs[i].transform.position.y;
						
						thumbs[i].transform.position = new Vector3(thumbs[i].transform.position.x,flipStartPos.y-temp2,thumbs[i].transform.position.z);
					}
				}
			}
		}
	}
}
