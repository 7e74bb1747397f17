/*
 * Checks camera, audio, model and effect components in a started local game by adding them to live
 * objects, running engine frames and reading their state. Each test starts the local game and
 * changes preferences, pause state or input as it needs. It waits with TestWorld.RunUntil for
 * effects that take several frames. In a finally block it restores the preferences, static limits
 * and input it changed, then stops the game. Child is the shared helper that makes a named
 * GameObject under a parent and adds one component to it.
 */
using System.Collections.Generic;
using System.IO;
using UMA.PoseTools;
using UnityEngine;
using Xunit;

/// <summary>The local player's camera, sound and effects, on the objects of the client's local game.</summary>
public class LocalPlayerEffectsTests
{
    private static T Child<T>(Transform _parent, string _name) where T : Component
    {
        // SetParent with worldPositionStays false places the new object in its parent's space at
        // local position zero.
        GameObject go = new GameObject(_name);
        go.transform.SetParent(_parent, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void MenuMusicFollowsTheMusicOptionAndFadesOutInTheGameUnlessPaused()
    {
        try
        {
            LocalGame.Start();
            // The menu music source is taken from the background music component in the scene.
            AudioSource music = Object.FindObjectOfType<BackgroundMusicMono>().GetComponent<AudioSource>();
            // A music volume of zero stops the music on the next frame, and a volume of one starts
            // it again.
            GamePrefs.Set(EnumGamePrefs.OptionsMusicVolumeLevel, 0f);
            EngineLoop.RunFrame();
            Assert.False(music.isPlaying);
            GamePrefs.Set(EnumGamePrefs.OptionsMusicVolumeLevel, 1f);
            EngineLoop.RunFrame();
            Assert.True(music.isPlaying);
            // In the running game the volume is expected to fall over frames. Pausing reverses
            // this, so the volume rises above the value read at pause.
            float volume = music.volume;
            Assert.True(TestWorld.RunUntil(() => music.volume < volume));
            GameManager.Instance.Pause(true);
            volume = music.volume;
            Assert.True(TestWorld.RunUntil(() => music.volume > volume));
        }
        finally
        {
            // This runs in finally so a failed assertion does not leave the music option at full
            // volume for later tests.
            GamePrefs.Set(EnumGamePrefs.OptionsMusicVolumeLevel, 0.5f);
            LocalGame.Stop();
        }
    }

    [Fact]
    public void ShakeHoldsWhilePausedAndStealthTintsFollowTheCrouchingPlayersState()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            GameObject eyes = player.playerCamera.gameObject;
            // The shake is started while the game is paused, and after one frame the camera is
            // expected not to have moved.
            CameraShake shake = eyes.AddComponent<CameraShake>();
            GameManager.Instance.Pause(true);
            shake.Shake();
            EngineLoop.RunFrame();
            Assert.Equal(Vector3.zero, eyes.transform.localPosition);
            GameManager.Instance.Pause(false);
            // After unpausing, the camera moves away from zero and then settles back at zero
            // position and identity rotation, so the shake ends by itself.
            Assert.True(TestWorld.RunUntil(() => eyes.transform.localPosition != Vector3.zero));
            Assert.True(TestWorld.RunUntil(() => eyes.transform.localPosition == Vector3.zero && eyes.transform.localRotation == Quaternion.identity));

            StealthScreenOverlay stealth = eyes.AddComponent<StealthScreenOverlay>();
            // Both overlays are assigned before crouching; crouching alone brings the hidden
            // overlay to full intensity and keeps the sensed overlay off.
            stealth.m_hiddenOverlay = eyes.AddComponent<ScreenOverlay>();
            stealth.m_sensedOverlay = eyes.AddComponent<ScreenOverlay>();
            player.IsCrouching = true;
            Assert.True(TestWorld.RunUntil(() => stealth.m_hiddenOverlay.intensity == 1f && stealth.m_hiddenOverlay.enabled && !stealth.m_sensedOverlay.enabled));
            // A crawler five units away and a noise reported to the player's stealth make the
            // player sensed: the sensed overlay reaches full intensity and the hidden overlay
            // turns off.
            GameManager.Instance.World.SpawnEntityInWorld(EntityFactory.CreateEntity(EntityClass.FromString("zombieCrawler"), player.position + new Vector3(5f, 0f, 0f)));
            player.Stealth.NotifyNoise(60f, 20f, 1000);
            Assert.True(TestWorld.RunUntil(() => stealth.m_sensedOverlay.intensity == 1f && !stealth.m_hiddenOverlay.enabled));
            // Standing up turns both overlays off.
            player.IsCrouching = false;
            Assert.True(TestWorld.RunUntil(() => !stealth.m_sensedOverlay.enabled && !stealth.m_hiddenOverlay.enabled));
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void AnimalModelIsBuiltALimbHitRagdollsItsEntityAndThePreviewTurnsAndZooms()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            // The rabbit is created but not spawned, and it has no avatar controller until its
            // model is built during the next frame.
            Entity rabbit = EntityFactory.CreateEntity(EntityClass.FromString("animalRabbit"), player.position + new Vector3(10f, 0f, 0f));
            EModelAnimalUMA model = (EModelAnimalUMA)rabbit.emodel;
            Assert.Null(model.avatarController);
            EngineLoop.RunFrame();
            // After that frame the model transform is named after the animal and sits under the
            // entity's Model child, and the UMA hips carry the body tag.
            Assert.Equal("rabbit", model.modelTransform.name);
            Assert.Same(rabbit.transform.Find("Model"), model.modelTransform.parent);
            Assert.NotNull(model.avatarController);
            Assert.Equal("E_BP_Body", model.umaData.umaRoot.transform.FindInChilds("Hips").tag);
            Assert.True(model.umaData.animator.GetComponent<UMAExpressionPlayer>().enableBlinking);

            // A sphere collider named Leg under the rabbit carries RagdollWhenHit; the box named
            // Wall, on layer 16, stands three units along x from the rabbit.
            SphereCollider limb = Child<SphereCollider>(rabbit.transform, "Leg");
            RagdollWhenHit ragdoll = limb.gameObject.AddComponent<RagdollWhenHit>();
            BoxCollider wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.gameObject.layer = 16;
            wall.transform.position = rabbit.transform.position + new Vector3(3f, 0f, 0f);
            EngineLoop.RunFrame();
            // A local x of 1 stays short of the wall three units out, so no ragdoll starts. A
            // local x of 4 passes it, so the model ragdolls with zero impulse scale and
            // RagdollWhenHit turns itself off.
            limb.transform.localPosition = new Vector3(1f, 0f, 0f);
            EngineLoop.RunFrame();
            Assert.False(model.IsRagdollActive);
            limb.transform.localPosition = new Vector3(4f, 0f, 0f);
            EngineLoop.RunFrame();
            Assert.True(model.IsRagdollActive);
            Assert.Equal(0f, model.ragdollResponse.ImpulseScale);
            Assert.False(ragdoll.enabled);

            // ColliderHitCallForward passes the controller hit from the limb to its Entity, which
            // keeps it as LastColliderHit.
            ColliderHitCallForward forward = limb.gameObject.AddComponent<ColliderHitCallForward>();
            forward.Entity = rabbit;
            ControllerColliderHit hit = new ControllerColliderHit { collider = wall };
            limb.SendMessage("OnControllerColliderHit", hit);
            Assert.Same(hit, rabbit.LastColliderHit);

            // The body that the drag control turns is the Representation child of the preview
            // base.
            Transform preview = new GameObject("Preview").transform;
            Transform body = new GameObject("Representation").transform;
            body.SetParent(preview, false);
            NGuiCharacterCreationControl drag = Child<NGuiCharacterCreationControl>(LocalPlayerUI.primaryUI.transform, "Drag");
            drag.previewBase = preview;
            UICamera ui = LocalPlayerUI.primaryUI.uiCamera;
            // The mouse sits at x 100 for one frame, then moves to 96 with the left button held
            // while hovered. That move of 4 pixels to the left is expected to turn the body to 4
            // degrees of yaw.
            ui.mousePosition = new Vector2(100f, 0f);
            EngineLoop.RunFrame();
            drag.OnHover(true);
            ui.buttonsHeld.Add(UICamera.MouseButton.LeftButton);
            ui.mousePosition = new Vector2(96f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal(4f, body.localRotation.eulerAngles.y, 2);

            // The preview camera has empty point names, zoom limits of 2 to 10 and a light.
            // Starting at z 7, one scroll step is expected to move it to z 6 and set the light to
            // 4.5.
            CameraTrack track = Child<CameraTrack>(preview, "PreviewCamera");
            track.target = body;
            track.pointAName = string.Empty;
            track.pointBName = string.Empty;
            track.minZoom = 2f;
            track.maxZoom = 10f;
            track.cameraLight = track.gameObject.AddComponent<Light>();
            track.transform.localPosition = new Vector3(0f, 0f, 7f);
            Input.SetAxis("Mouse ScrollWheel", 1f);
            EngineLoop.RunFrame();
            Assert.Equal(6f, track.transform.localPosition.z);
            Assert.Equal(4.5f, track.cameraLight.intensity);
        }
        finally
        {
            // The scroll axis was set, so the input axes are reset before the game stops.
            Input.ResetInputAxes();
            LocalGame.Stop();
        }
    }

    [Fact]
    public void ProbeQualityComesFromTheOptionsLightsTurnOffAndShowGizmosGradientsLoadAndOldDecalsFade()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            // Reflection quality 2 is applied when the camera updates. After a frame the far clip,
            // cull list and refresh rate take the values checked below, and the probe has rendered
            // at least once.
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionQuality, 2);
            PlayerReflectionProbe.UpdateCamera(player.playerCamera);
            ReflectionProbe probe = Child<ReflectionProbe>(player.transform, "Probe");
            GameObject probeObject = probe.gameObject;
            probeObject.AddComponent<PlayerReflectionProbe>();
            EngineLoop.RunFrame();
            Assert.Equal(45f, GamePrefs.GetFloat(EnumGamePrefs.OptionsReflectionFarClip));
            Assert.Equal(" Default Terrain Ignore Raycast TransparentFX", GamePrefs.GetString(EnumGamePrefs.OptionsReflectionCullList));
            Assert.Equal(5, probeObject.GetComponent<PlayerReflectionProbe>().RefreshRate);
            Assert.True(probe.RenderCount > 0);
            // Level 0 disables the probe and sets the global reflection factor to zero.
            PlayerReflectionProbe.SetReflectionSettings(0, false);
            Assert.False(probe.enabled);
            Assert.Equal(0f, Shader.GetGlobalFloat("_GlobalReflectionFactor"));
            // Once the probe is destroyed, level 3 is applied with no probe present, and the far
            // clip is still expected at 45.
            Object.Destroy(probeObject);
            EngineLoop.RunFrame();
            PlayerReflectionProbe.SetReflectionSettings(3, false);
            Assert.Equal(45f, GamePrefs.GetFloat(EnumGamePrefs.OptionsReflectionFarClip));

            LightViewer viewer = GameManager.Instance.gameObject.AddComponent<LightViewer>();
            Light lamp = new GameObject("Lamp").AddComponent<Light>();
            Light sun = new GameObject("Sun").AddComponent<Light>();
            sun.type = LightType.Directional;
            // TurnOffAllLights leaves the directional sun on and turns the lamp off, and On
            // reports true while the lights are off. TurnOnAllLights brings the lamp back, and On
            // then reports false.
            viewer.TurnOffAllLights();
            Assert.False(lamp.enabled);
            Assert.True(sun.enabled);
            Assert.True(viewer.On());
            viewer.TurnOnAllLights();
            Assert.True(lamp.enabled);
            Assert.False(viewer.On());
            // With the debug viewer on, the lamp twenty units away gets three gizmo renderers
            // under the game manager, all at the lamp's position and the first scaled to 20.
            // Turning the viewer off removes them all.
            lamp.transform.position = player.position + new Vector3(20f, 0f, 0f);
            GameManager.Instance.DebugLightViewerEnabled = true;
            EngineLoop.RunFrame();
            Renderer[] gizmos = GameManager.Instance.GetComponentsInChildren<Renderer>();
            Assert.Equal(3, gizmos.Length);
            Assert.All(gizmos, _g => Assert.Equal(lamp.transform.position, _g.transform.position));
            Assert.Equal(Vector3.one * 20f, gizmos[0].transform.localScale);
            GameManager.Instance.DebugLightViewerEnabled = false;
            EngineLoop.RunFrame();
            Assert.Empty(GameManager.Instance.GetComponentsInChildren<Renderer>());

            // The png is copied into Resources/Gradients so ColorSpectrum can find and load it as
            // a resource; the test then reads its colour at 0.5.
            string gradients = Path.Combine(Application.dataPath, "Resources", "Gradients");
            Directory.CreateDirectory(gradients);
            File.Copy(Path.Combine(Application.dataPath, "Worlds", "Valley", "biomes.png"), Path.Combine(gradients, "biomes.png"));
            Assert.True(ColorSpectrum.Exists("Gradients/biomes"));
            Assert.Equal(new Color32(156, 204, 101, 255), (Color32)ColorSpectrum.FromResource("Gradients/biomes").GetValue(0.5f));

            // With a cap of four and two faded decals, adding four decals should destroy the
            // oldest, leave the next at half alpha and keep the third opaque.
            vp_DecalManager.FadedDecals = 2f;
            vp_DecalManager.MaxDecals = 4f;
            List<GameObject> decals = new List<GameObject>();
            for (int i = 0; i < 4; i++)
            {
                decals.Add(new GameObject("Decal" + i));
                decals[i].AddComponent<MeshRenderer>();
                vp_DecalManager.Add(decals[i]);
            }
            EngineLoop.RunFrame();
            Assert.True(decals[0] == null);
            Assert.Equal(0.5f, decals[1].GetComponent<Renderer>().material.color.a);
            Assert.Equal(1f, decals[2].GetComponent<Renderer>().material.color.a);

            // A player event handler with a placeholder messenger child. Setting Climb active is
            // expected to send exactly one hint over two frames, collected through HUDText.Sent.
            vp_FPPlayerEventHandler kit = new GameObject("Player").AddComponent<vp_FPPlayerEventHandler>();
            Child<vp_FPSDemoPlaceHolderMessenger>(kit.transform, "Hints");
            List<string> hud = new List<string>();
            kit.HUDText.Sent += hud.Add;
            kit.Climb.Active = true;
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "Jump! to let go!" }, hud);
        }
        finally
        {
            // Reflection quality and the decal limits are preference and static values that
            // outlive the game, so they are restored before it stops.
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionQuality, 1);
            vp_DecalManager.MaxDecals = 100f;
            vp_DecalManager.FadedDecals = 20f;
            LocalGame.Stop();
        }
    }
}
