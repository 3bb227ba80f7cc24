using UnityEngine;
using System.Collections;

public class StartMenuAni : MonoBehaviour
{
	public UISprite[] images;

	public GameObject testButton;
	public GameObject startButton;
	public GameObject continueButton;
	public UILabel startGameLabel;
	public GameObject optionButton;
	public UILabel titleLabel;

	private int totalImageNum;

	private ImageInfo[] imageInfos;

	// image fade time
	public float timeFadeInBg = 1;
	public float timeFadeInCube = 1;
	public float timeFadeInButton = 2;
	
	void Start()
	{
		Init();
	}

	// init all game objects
	private void Init()
	{
		totalImageNum = images.Length;
		// The fade chain expects images to hold exactly two entries, matching these two infos.
		imageInfos = new ImageInfo[2];
		for (int i = 0; i < 2; i++)
		{
			imageInfos[i] = new ImageInfo();
		}

		// title
		imageInfos[0].SetInfo(0, 0, timeFadeInBg, 0, 1);
		// skyCuble
		imageInfos[1].SetInfo(1, 1, timeFadeInCube, 0, 1);

		GlobalGameData.instance.TempGameLoad();

		// These stay hidden until the fade chain finishes and EnableButtons runs.
		continueButton.SetActive(false);
		startButton.SetActive(false);
		optionButton.SetActive(false);
		titleLabel.gameObject.SetActive(false);

		// start UI animation
		StartTitleImage();
	}

	private void StartTitleImage()
	{
		// hide images
		for (int i = 0; i < totalImageNum; i++)
		{
			Color color = images[i].color;
			color.a = 0;
			images[i].color = color;
		}

		// Started by name, so it can also be stopped by name.
		StartCoroutine("ChangeImageAlpha", imageInfos[0]);
	}

	// image alpha value incress or decress
	private IEnumerator ChangeImageAlpha(ImageInfo imageInfo)
	{
		// For example, fadeTime 2 gives 0.5 alpha per second.
		float fadeSpeed = 1 / imageInfo.fadeTime;
		int id = imageInfo.imageId;
		
		float percent;
		float endPercent;

		// fade in
		bool incAlpha;
		if (imageInfo.startAlpha < imageInfo.endAlpha)
		{
			percent = imageInfo.startAlpha;
			endPercent = imageInfo.endAlpha;
			incAlpha = true;
		}
		// fade out
		else
		{
			// A fade-out is mapped onto a rising percent. Start 1 and end 0 run percent from 0 to
			// 1, with alpha set to 1 - percent.
			percent = 1f - imageInfo.startAlpha;
			endPercent = 1f - imageInfo.endAlpha;
			incAlpha = false;
		}
			
		while (percent < endPercent)
		{
			// The last step can overshoot endPercent by up to one frame's increment.
			percent += Time.deltaTime * fadeSpeed;
			Color color = images[id].color;
			if (incAlpha == true)
			{
				color.a = percent;
			}
			else
			{
				color.a = 1f - percent;
			}
			images[id].color = color;
			yield return null;
		}

		// change next animation or enable button
		if (imageInfo.imageId + 1 != totalImageNum)
		{
			StartCoroutine("ChangeImageAlpha", imageInfos[imageInfo.id + 1]);
		}
		else if (imageInfo.imageId + 1 == totalImageNum) // the end of the animation
		{
			EnableButtons();
		}
	}

	private void EnableButtons()
	{
		// Continue is offered only when the loaded stage is past 0.
		if (GlobalGameData.instance.Stage > 0)
		{
			continueButton.SetActive(true);
		}

		startButton.SetActive(true);
		optionButton.SetActive(true);
		titleLabel.gameObject.SetActive(true);
	}

	private IEnumerator EnableStartGameButton()
	{
		float percent = 0;
		float fadeSpeed = 1 / timeFadeInButton;
		
		// show start button
		startButton.SetActive(true);
		optionButton.SetActive(true);
		
		// show start button of UILabel
		while (percent < 1)
		{
			percent += Time.deltaTime * fadeSpeed;
			Color color = startGameLabel.color;
			color.a = percent;
			startGameLabel.color = color;
			
			yield return null;
		}
	}

	// Image alpha fade in and out
	private class ImageInfo
	{
		// info number
		public int id;
		// image index of UIImage array
		public int imageId;
		// the animation time of each tile image
		public float fadeTime;
		// alpha value, 0 is zero and 1 is max
		public float startAlpha;
		public float endAlpha;
		public bool loop;
		public int next;
		
		public ImageInfo()
		{
		    id = 0;
		    imageId = 0;
		    fadeTime = 0;
		    startAlpha = 0;
		    endAlpha = 0;
		    loop = false;
		    next = 0;
		}

		// set image info value
		public void SetInfo(int id, int imageId, float fadeTime, float startAlpha, float endAlpha)
		{
			this.id = id;
			this.imageId = imageId;
			this.fadeTime = fadeTime;
			this.startAlpha = startAlpha;
			this.endAlpha = endAlpha;
		}
	}

}
