/*
 * Drives game visuals through the shared fixture and a stepped player loop: colour grading and
 * weather in a lobby served by a GameServer, skinned mesh combining, tweens, gesture glide, text
 * outlines and key binding. Lobby tests enter through GameFixture.EnterLobby and end with
 * LeaveLobby, so the next test starts again at login. Component tests build throwaway GameObjects,
 * advance frames with PlayerLoop.Step or Run, and then destroy them.
 */
using System;
using System.Collections;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class VisualTests
{
	public VisualTests(GameFixture iGame) { }

	/// <summary>
	/// Records the clicks a button gets.
	/// </summary>
	class ClickCount : MonoBehaviour
	{
		/// <summary>
		/// OnClick is reached only as a Unity message, so a rising count shows that the message was
		/// sent.
		/// </summary>
		public int mClicks;
		void OnClick() { mClicks++; }
	}

	static void LeaveLobby()
	{
		// The socket is closed before the game returns to login.
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void ColourGradingTurnsOnWithTheChosenLutAndOffOnThe3DCamera()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer);
			Color3Grading aGrading = MGameSys.Self.mCamera3D.GetComponent<Color3Grading>();
			TCameraColorMgr.Self.mCameraColorUI.TextSetCameraColor(eCameraColor.CC_W2);
			Assert.True(aGrading.enabled);
			Assert.Equal("TB005_W2", aGrading.LutTexture.name);
			// The coroutine runs across frames, and RunUntil steps them until the grading turns
			// off.
			MGameSys.DoStartCoroutine(TCameraColorMgr.Self.IEEnabled3DCamera());
			Assert.True(GameFixture.RunUntil(() => !aGrading.enabled));
			Assert.Null(aGrading.LutTexture);
			LeaveLobby();
		}
	}

	[Fact]
	public void TheServersWeatherShowsOnTheLobbyCameraAndGoesWhenItClears()
	{
		using (var aServer = new GameServer())
		{
			// The weather is set before login so the lobby receives it when it asks.
			aServer.mWeather = (byte)eWeatherParticle.WP_Rain;
			GameFixture.EnterLobby(aServer);
			Transform aRain = MGameSys.Self.mCamera3D.transform.Find("WP_Rain(Clone)");
			Assert.NotNull(aRain);
			// The effect sits 2 units in front of the camera in local space.
			Assert.Equal(new Vector3(0f, 0f, 2f), aRain.localPosition);
			Assert.True(aRain.GetComponentsInChildren<ParticleSystem>()[0].isPlaying);

			// Cleared by the next login, whose lobby map asks again.
			aServer.mWeather = 0;
			GameFixture.EnterLobby(aServer);
			Assert.Null(MGameSys.Self.mCamera3D.transform.Find("WP_Rain(Clone)"));
			Assert.Equal(0, MParticle.mWeather);
			LeaveLobby();
		}
	}

	/// <summary>
	/// A part of iVerts vertices skinned to iBones bones of its own, every vertex on its bone 0, u 0.5.
	/// </summary>
	static SkinnedMeshRenderer Part(GameObject iRoot, string iName, int iVerts, int iBones)
	{
		var aPart = new GameObject(iName);
		// AddChild parents the part, and later its bones, under the root, so destroying the root
		// removes them all.
		iRoot.AddChild(aPart);
		SkinnedMeshRenderer aSkin = aPart.AddComponent<SkinnedMeshRenderer>();
		aSkin.sharedMesh = new Mesh { vertices = new Vector3[iVerts], uv = new Vector2[iVerts], boneWeights = new BoneWeight[iVerts] };
		for (int i = 0; i < iVerts; i++)
			aSkin.sharedMesh.uv[i] = new Vector2(0.5f, 0.5f);
		aSkin.bones = new Transform[iBones];
		for (int i = 0; i < iBones; i++)
		{
			aSkin.bones[i] = new GameObject(iName + "Bone" + i).transform;
			iRoot.AddChild(aSkin.bones[i].gameObject);
		}
		return aSkin;
	}

	[Fact]
	public void CombiningTwoSkinnedPartsGivesOneMeshWithTheBoneIndicesOffset()
	{
		var aRoot = new GameObject("Body");
		Part(aRoot, "Head", 100, 20);
		Part(aRoot, "Legs", 50, 10);
		aRoot.AddComponent<SkinCombine>();
		// One step lets the combiner run on the parts.
		PlayerLoop.Step();
		SkinnedMeshRenderer aSkin = aRoot.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(150, aSkin.sharedMesh.vertexCount);
		Assert.Equal(30, aSkin.bones.Length);
		// Vertex 99 is the last one from Head and keeps bone index 0.
		Assert.Equal(0, aSkin.sharedMesh.boneWeights[99].boneIndex0);
		// Vertex 100 is the first one from Legs: its bone 0 is shifted by Head's 20 bones to
		// become 20.
		Assert.Equal(20, aSkin.sharedMesh.boneWeights[100].boneIndex0);
		Assert.Equal(30, aSkin.sharedMesh.bindposes.Length);
		// There is one submesh and one material for each part.
		Assert.Equal(2, aSkin.sharedMesh.subMeshCount);
		Assert.Equal(2, aSkin.sharedMaterials.Length);
		UnityEngine.Object.Destroy(aRoot);
	}

	[Fact]
	public void TheAtlasCombinerMovesEachPartsUvIntoItsTexturesRect()
	{
		var aRoot = new GameObject("Body");
		Part(aRoot, "Head", 4, 2).material.mainTexture = new Texture2D(64, 64);
		Part(aRoot, "Legs", 4, 2).material.mainTexture = new Texture2D(64, 64);
		aRoot.AddComponent<SkinnedMeshCombiner>();
		PlayerLoop.Step();
		SkinnedMeshRenderer aSkin = aRoot.GetComponent<SkinnedMeshRenderer>();
		Texture2D aAtlas = (Texture2D)aSkin.sharedMaterial.mainTexture;
		// Two 64-wide textures share a 128-wide atlas, so Head's u lands in the left half at 0.25
		// and Legs' u in the right half at 0.75.
		Assert.Equal(128, aAtlas.width);
		Assert.Equal(0.25f, aSkin.sharedMesh.uv[0].x, 4);
		Assert.Equal(0.75f, aSkin.sharedMesh.uv[4].x, 4);
		// Legs' bone indices are shifted by Head's 2 bones.
		Assert.Equal(2, aSkin.sharedMesh.boneWeights[4].boneIndex0);
		UnityEngine.Object.Destroy(aRoot);

		aRoot = new GameObject("Body");
		Part(aRoot, "Head", 4, 2);
		Part(aRoot, "Legs", 4, 2).material.mainTexture = new Texture2D(64, 64);
		aRoot.AddComponent<SkinnedMeshCombiner>();
		PlayerLoop.Step();
		aSkin = aRoot.GetComponent<SkinnedMeshRenderer>();
		// With only Legs textured, Legs takes the left half at 0.25 and the untextured Head maps
		// to the right of 0.5.
		Assert.True(aSkin.sharedMesh.uv[0].x > 0.5f);
		Assert.Equal(0.25f, aSkin.sharedMesh.uv[4].x, 4);
		UnityEngine.Object.Destroy(aRoot);
	}

	[Fact]
	public void AnimatedColourTintsASprite()
	{
		var aObj = new GameObject("Tint");
		UISprite aSprite = aObj.AddComponent<UISprite>();
		aObj.AddComponent<AnimatedColor>().color = Color.red;
		PlayerLoop.Step();
		Assert.Equal(Color.red, aSprite.color);
		UnityEngine.Object.Destroy(aObj);
	}

	[Fact]
	public void PingPongAlphaIsCosOfTimeTimesTwoPlus1_3()
	{
		var aObj = new GameObject("Pulse");
		UILabel aLabel = aObj.AddComponent<UILabel>();
		aObj.AddComponent<PingPongTweenAlpha>();
		for (int i = 1; i <= 60; i++)
		{
			PlayerLoop.Step();
			// The alpha at step i is cos(i·cStep)·2 + 1.3, checked to 3 decimal places.
			Assert.Equal(Mathf.Cos(i * PlayerLoop.cStep) * 2f + 1.3f, aLabel.alpha, 3);
		}
		UnityEngine.Object.Destroy(aObj);
	}

	[Fact]
	public void OrthoSizeTweenMovesTheCameraFromItsSizeToTheTarget()
	{
		Camera aCam = new GameObject("TweenCam").AddComponent<Camera>();
		aCam.orthographicSize = 5f;
		// Begin takes the camera's current size, 5, as the start; the duration is 1 s and the
		// target is 3.
		TweenOrthoSize aTween = TweenOrthoSize.Begin(aCam.gameObject, 1f, 3f);
		Assert.Equal(5f, aTween.from);
		PlayerLoop.Run(0.5f);
		// Halfway through, the size is near the midpoint, 4.
		Assert.InRange(aCam.orthographicSize, 3.9f, 4.1f);
		PlayerLoop.Run(1f);
		Assert.Equal(3f, aCam.orthographicSize, 4);
		// A zero duration jumps straight to the target, without a frame step.
		TweenOrthoSize.Begin(aCam.gameObject, 0f, 7f);
		Assert.Equal(7f, aCam.orthographicSize, 4);
		UnityEngine.Object.Destroy(aCam.gameObject);
	}

	[Fact]
	public void GestureGlideSlowsToNothing()
	{
		var aObj = new GameObject("Slip");
		MGestureSlip aSlip = aObj.AddComponent<MGestureSlip>();
		float aLast = float.NaN;
		aSlip.mOnMove = iMove => aLast = iMove.x;
		aObj.SendMessage("OnTouchDown", new Vector2(0f, 0f));
		PlayerLoop.Step();
		// A move of 100·cStep over one frame is a speed of 100 units per second.
		aObj.SendMessage("OnTouchMove", new Vector2(PlayerLoop.cStep * 100f, 0f));
		Assert.Equal(PlayerLoop.cStep * 100f, aLast, 3);
		aObj.SendMessage("OnTouchUp", new Vector2(PlayerLoop.cStep * 100f, 0f));
		float aPrev = float.MaxValue;
		for (int i = 1; i <= 39; i++)
		{
			PlayerLoop.Step();
			float t = Math.Min(i * PlayerLoop.cStep, 1.3f);
			// After release, the move at time t is (1.3^0.1 − t^0.1)·100, with t capped at 1.3 s,
			// so it shrinks to 0 by 1.3 s.
			Assert.Equal((float)((Math.Pow(1.3, 0.1) - Math.Pow(t, 0.1)) * 100), aLast, 0.05f);
			Assert.True(aLast <= aPrev);
			aPrev = aLast;
		}
		Assert.Equal(0f, aLast, 3);

		// A drag with no frame between down and up gives no glide.
		aObj.SendMessage("OnTouchDown", new Vector2(0f, 0f));
		aObj.SendMessage("OnTouchMove", new Vector2(5f, 0f));
		aObj.SendMessage("OnTouchUp", new Vector2(5f, 0f));
		PlayerLoop.Step();
		Assert.Equal(0f, aLast);
		UnityEngine.Object.Destroy(aObj);
	}

	[Fact]
	public void TextHemmingDrawsEightBlackOutlineCopiesAroundTheText()
	{
		var aObj = new GameObject("Title");
		aObj.AddComponent<TextMesh>();
		MTextHemming aHem = aObj.AddComponent<MTextHemming>();
		// Init is called before Text is set; afterwards the root holds its own TextMesh plus eight
		// child copies.
		aHem.Init();
		aHem.Text = "Lu Bu";
		TextMesh[] aAll = aObj.GetComponentsInChildren<TextMesh>();
		Assert.Equal(9, aAll.Length);
		int aCopies = 0;
		foreach (Transform aChild in aObj.transform)
		{
			TextMesh aCopy = aChild.GetComponent<TextMesh>();
			Assert.Equal("Lu Bu", aCopy.text);
			Assert.Equal(new Color(0, 0, 0), aCopy.color);
			// Each copy sits 0.01 behind on z and is offset in x or y.
			Assert.Equal(0.01f, aChild.localPosition.z, 4);
			Assert.NotEqual(Vector2.zero, new Vector2(aChild.localPosition.x, aChild.localPosition.y));
			aCopies++;
		}
		Assert.Equal(8, aCopies);
		Assert.Equal("Lu Bu", aObj.GetComponent<TextMesh>().text);
		UnityEngine.Object.Destroy(aObj);
	}

	[Fact]
	public void KeyBindingClicksItsButtonOnItsKey()
	{
		var aObj = new GameObject("OkBtn");
		ClickCount aCount = aObj.AddComponent<ClickCount>();
		aObj.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
		PlayerLoop.Step();
		Input.PressKey(KeyCode.Escape);
		// Escape must not click; 0.2 s gives the binding time to react.
		PlayerLoop.Run(0.2f);
		Assert.Equal(0, aCount.mClicks);
		Input.PressKey(KeyCode.Return);
		PlayerLoop.Run(0.2f);
		// One press of the bound key gives exactly one click.
		Assert.Equal(1, aCount.mClicks);
		UnityEngine.Object.Destroy(aObj);
	}
}
