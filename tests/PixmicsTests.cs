/*
 * Builds a pixmicsmanager scene by hand and drives it with touches, checking slice textures,
 * offsets, scales and thumbnail positions. The camera over (0.5, 0.5) with orthographic size 0.6
 * sees y from -0.1 to 1.1, which holds the slices, bars and thumbnails.
 */
using UnityEngine;
using Xunit;

// The picture slicer: three slices between two slider bars, and a strip of thumbnails.
public class PixmicsTests : World
{
	readonly pixmicsmanager pix;

	public PixmicsTests()
	{
		Cam(0.5f, 0.5f, 0.6f);
		pix = new GameObject("pixmics").AddComponent<pixmicsmanager>();
		pix.images = new Texture2D[5];
		for (int i = 0; i < 5; i++) pix.images[i] = new Texture2D(1, 1) { name = "image" + i };
		pix.slices = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Each slice is a unit box at the origin, with its collider centre raised by 0.5 so
			// that it reaches from its pivot up to y 1 instead of being centred on it.
			GameObject slice = pix.slices[i] = Box("" + i, 0, 0, 1, "slice");
			slice.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
			slice.GetComponent<BoxCollider>().size = new Vector3(1, 1, 0.01f);
			slice.AddComponent<Renderer>();
		}
		// Bars at y 0.3 and 0.7 split the three slices; their colliders are only 0.04 high and sit
		// 0.1 nearer the camera than the slices, so a touch on a bar meets the bar first.
		pix.controlBars = new[] { Box("bar0", 0, 0.3f, 1, "slider"), Box("bar1", 0, 0.7f, 1, "slider") };
		foreach (GameObject bar in pix.controlBars)
		{
			bar.GetComponent<BoxCollider>().size = new Vector3(1, 0.04f, 0.01f);
			bar.transform.position += new Vector3(0, 0, -0.1f);
		}
		pix.thumbnailPrefab = Engine.Prefab("thumbnail");
		pix.thumbnailPrefab.tag = "thumb";
		pix.thumbnailPrefab.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.01f);
		pix.thumbnailPrefab.AddComponent<Renderer>();
		// thumbs starts with five empty entries, yet the tests read pix.thumbs positions, so the
		// manager fills them during the two frames below.
		pix.thumbs = new GameObject[5];
		pix.floater = Make("floater", 0, 0, 10);
		pix.floater.AddComponent<Renderer>();
		pix.textureDragOffset = new Vector3[3];
		pix.sliceImgNum = new int[3];
		Frames(2);
	}

	static Vector3 P(float x, float y) => new Vector3(x, y, 0);

	[Fact]
	public void Swipes_change_pictures_and_drags_move_textures_and_bars()
	{
		Assert.DoesNotContain("Exception", Log(() => Stroke(0, P(0.4f, -0.05f), P(0.1f, -0.05f), P(-0.2f, -0.05f))));
		Stroke(0, P(0.1f, 0.5f), P(0.4f, 0.5f), P(0.7f, 0.5f));
		Assert.Equal(1, pix.sliceImgNum[1]);
		Assert.Equal("image1", pix.slices[1].renderer.material.mainTexture.name);
		Stroke(0, P(0.1f, 0.5f), P(0.11f, 0.5f), P(0.13f, 0.5f), P(0.15f, 0.5f));
		Assert.Equal(-0.04f, pix.slices[1].renderer.material.mainTextureOffset.x, 3);
		// Dragging the upper bar from 0.7 to 0.8 resizes both slices next to it: slice 1 then runs
		// from 0.3 to 0.8 (height 0.5) and slice 2 from 0.8 to 1.0 (height 0.2).
		Stroke(0, P(0, 0.7f), P(0, 0.72f), P(0, 0.75f), P(0, 0.8f));
		Assert.Equal(0.8f, pix.controlBars[1].transform.position.y, 3);
		Assert.Equal(0.5f, pix.slices[1].transform.localScale.y, 3);
		Assert.Equal(0.2f, pix.slices[2].transform.localScale.y, 3);
		Assert.Equal(0.8f, pix.slices[2].transform.position.y, 3);
	}

	[Fact]
	public void A_pinch_stretches_the_slice_under_the_first_finger()
	{
		// The fingers start 0.1 apart and spread to 0.3 apart over five frames. Finger 0 is at y
		// 0.5, over slice 1, whose x scale grows while slice 0 stays at 1. Lifting finger 1 ends
		// the scaling.
		for (int i = 0; i <= 4; i++)
		{
			Input.SetTouch(0, At(P(0.2f - 0.025f * i, 0.5f)));
			Input.SetTouch(1, At(P(0.3f + 0.025f * i, 0.5f)));
			Frames();
		}
		Input.EndTouch(1);
		Frames();
		Assert.False(pix.scaling);
		Assert.InRange(pix.slices[1].transform.localScale.x, 1.15f, 1.3f);
		Assert.Equal(1, pix.slices[0].transform.localScale.x);
	}

	[Fact]
	public void Swiping_wraps_round_the_pictures()
	{
		Stroke(0, P(0.4f, 0.1f), P(0.1f, 0.1f), P(-0.2f, 0.1f));
		Assert.Equal(4, pix.sliceImgNum[0]);
		Frames(3);
		Stroke(0, P(-0.2f, 0.1f), P(0.1f, 0.1f), P(0.4f, 0.1f));
		Assert.Equal(0, pix.sliceImgNum[0]);
	}

	// Down by 0.3, then up to 0.09 above the start: each wrapped thumbnail takes the slot beside
	// the other end.
	[Fact]
	public void Thumbnails_wrap_round_the_strip_by_their_overshoot_and_coast()
	{
		// The checks fit a thumbnail that follows the finger one to one from y 0.78: 0.78 - 0.30 =
		// 0.48 and 0.78 + 0.09 = 0.87. After the lift, the strip keeps moving up past 0.87.
		Vector3 start = pix.thumbs[2].transform.position;
		for (int i = 0; i <= 15; i++)
		{
			Input.SetTouch(0, At(start - new Vector3(0, 0.02f * i, 0)));
			Frames();
		}
		Assert.Equal(0.48f, pix.thumbs[2].transform.position.y, 3);
		Assert.Equal(pix.thumbs[0].transform.position.y + 0.21f, pix.thumbs[4].transform.position.y, 3);
		for (int i = 14; i >= -5; i--)
		{
			Input.SetTouch(0, At(start - new Vector3(0, 0.02f * i + 0.01f, 0)));
			Frames();
		}
		Assert.Equal(pix.thumbs[4].transform.position.y - 0.21f, pix.thumbs[0].transform.position.y, 3);
		Assert.Equal(0.87f, pix.thumbs[2].transform.position.y, 3);
		Input.EndTouch(0);
		Frames(3);
		Assert.True(pix.thumbs[2].transform.position.y > 0.88f);
	}

	[Fact]
	public void A_thumbnail_dragged_onto_a_slice_gives_it_that_picture()
	{
		// A thumbnail dropped at y 0.85, above the upper bar, gives slice 2 image2. One dropped at
		// x 0.9, outside the slices' width of 1 around x 0, leaves the floater at 10.57, the drop
		// height 0.57 plus 10.
		Stroke(0, pix.thumbs[2].transform.position, P(0.2f, 0.85f));
		Assert.Equal("image2", pix.slices[2].renderer.material.mainTexture.name);
		Assert.False(pix.draggingFloater);
		Stroke(0, pix.thumbs[3].transform.position, P(0.9f, 0.57f));
		Assert.False(pix.draggingFloater);
		Assert.Equal(10.57f, pix.floater.transform.position.y, 3);
	}
}
