/*
 * Drives a running local game and checks the local player's side of it: camera viewports, depths
 * and field of view as a second local user signs in and leaves, InControl action sets and binding
 * capture, and three console commands. Each test starts the game with LocalGame.Start and advances
 * it with EngineLoop.RunFrame or TestWorld.RunUntil. Each test stops the game in a finally block,
 * because the game, the UI and input are shared static state that the next test would otherwise
 * inherit.
 */
using System;
using System.Reflection;
using InControl;
using UnityEngine;
using Xunit;

/// <summary>The local player of the client's local game: its cameras, a second local user, its input and its console commands.</summary>
public class LocalPlayerTests
{
    [Fact]
    public void CamerasFollowTheSplitScreenPresetsAsASecondUserJoinsAndLeaves()
    {
        try
        {
            EntityPlayerLocal primary = LocalGame.Start();
            EngineLoop.RunFrame();
            Camera eyes = primary.playerCamera;
            // With one user the player camera covers the whole screen at depth -1, and the primary
            // UI camera sits above it at 0.99, checked to three decimals.
            Assert.Equal(new Rect(0f, 0f, 1f, 1f), eyes.rect);
            Assert.Equal(Constants.cDefaultCameraFieldOfView, eyes.fieldOfView);
            Assert.Equal(-1f, eyes.depth);
            Assert.Equal(0.99f, LocalPlayerUI.primaryUI.camera.depth, 3);

            // The sign-in request is private, so reflection calls it on the platform's profile
            // manager with a null input device; the newly signed-in user becomes ActiveUsers[1].
            MethodInfo signIn = typeof(UserProfileManagerSteam).GetMethod("RequestUserSignIn", BindingFlags.NonPublic | BindingFlags.Instance);
            signIn.Invoke(Platform.UserProfiles, new object[] { InputDevice.Null, false, null });
            UserProfile second = Platform.UserProfiles.ActiveUsers[1];
            // Joining is asynchronous, so frames run until the manager reports several local
            // players and the UI has switched to split screen.
            Assert.True(TestWorld.RunUntil(() => LocalPlayerManager.isLMP && LocalPlayerUI.isSplitScreenUI));
            EntityPlayerLocal other = GameManager.Instance.World.GetLocalPlayers()[1];
            Assert.Same(other, LocalPlayerUI.GetUIForUser(second).entityPlayer);
            Assert.Equal(5f, new Vector2(other.position.x - primary.position.x, other.position.z - primary.position.z).magnitude, 2);
            // In the default vertical mode each camera takes half the width, with the first player
            // on the left, and the field of view is multiplied by 1.2.
            Assert.Equal(new Rect(0f, 0f, 0.5f, 1f), eyes.rect);
            Assert.Equal(new Rect(0.5f, 0f, 0.5f, 1f), other.playerCamera.rect);
            Assert.Equal(Constants.cDefaultCameraFieldOfView * 1.2f, eyes.fieldOfView, 3);
            Assert.Equal(-0.98f, other.playerCamera.depth, 3);
            // Joining also links the two players: the second player's id enters the first player's
            // access list, and the first player is tracked as the second player's friend.
            Assert.Contains(other.persistentPlayerData.PlayerId, primary.persistentPlayerData.ACL);
            Assert.Contains(primary.entityId, other.trackedFriendEntityIds);

            // Assigning the mode lays out the viewports again at once, with no frame run:
            // horizontal puts the first player on the top half and the second below. The mode is
            // set back to vertical before the user leaves.
            LocalPlayerManager.splitScreenMode = SplitScreenMode.Horizontal;
            Assert.Equal(new Rect(0f, 0.5f, 1f, 0.5f), eyes.rect);
            Assert.Equal(new Rect(0f, 0f, 1f, 0.5f), other.playerCamera.rect);
            LocalPlayerManager.splitScreenMode = SplitScreenMode.Vertical;

            second.LeaveGame();
            // Unity's == reports a destroyed object as null, so this waits for the second player
            // to be destroyed; the C# reference can still read its data on the next line.
            Assert.True(TestWorld.RunUntil(() => other == null && !LocalPlayerManager.isLMP));
            Assert.DoesNotContain(other.persistentPlayerData.PlayerId, primary.persistentPlayerData.ACL);
            Assert.Equal(new Rect(0f, 0f, 1f, 1f), eyes.rect);
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void EachUserGetsAnActionSetAndKeyAndMouseBindingsAreListenedFor()
    {
        try
        {
            LocalGame.Start();
            PlayerActionsLocal input = LocalPlayerUI.primaryUI.playerInput;
            // The free action set for a further user is a different object from the primary user's
            // and carries player id 1.
            PlayerActionsLocal next = PlayerInputManager.Instance.GetInactivePlayer();
            Assert.NotSame(input, next);
            Assert.Equal(1u, next.PlayerId);

            PlayerAction submit = input.GUIActions.Submit;
            // Listening ends on release, not on press: after F goes down and up, F is the first
            // binding, and the next press of F fires the action.
            submit.ListenForBinding();
            Input.SetKey(KeyCode.F, true);
            EngineLoop.RunFrame();
            Input.SetKey(KeyCode.F, false);
            EngineLoop.RunFrame();
            Assert.False(submit.IsListeningForBinding);
            Assert.Equal("F", submit.Bindings[0].Name);
            Input.SetKey(KeyCode.F, true);
            EngineLoop.RunFrame();
            Assert.True(submit.WasPressed);
            Input.SetKey(KeyCode.F, false);

            PlayerAction half = input.GUIActions.HalfStack;
            // The right button is already held when listening starts, so that press is not taken.
            // Listening goes on until a fresh press and release, which binds RightButton and makes
            // mouse the last input type.
            Input.SetMouseButton(1, true);
            half.ListenForBinding();
            EngineLoop.RunFrame();
            Assert.True(half.IsListeningForBinding);
            Input.SetMouseButton(1, false);
            EngineLoop.RunFrame();
            Input.SetMouseButton(1, true);
            EngineLoop.RunFrame();
            Input.SetMouseButton(1, false);
            EngineLoop.RunFrame();
            Assert.Equal("RightButton", half.Bindings[0].Name);
            Assert.Equal(BindingSourceType.MouseBindingSource, input.GUIActions.LastInputType);

            Assert.Empty(InputManager.DeviceManagers);
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            Assert.False(NativeInputDeviceManager.CheckPlatformSupport(errors));
            Assert.Empty(errors);
        }
        finally
        {
            // Keys set through the test input would carry into later tests, so input is reset
            // before the game stops.
            Input.ResetInputAxes();
            LocalGame.Stop();
        }
    }

    [Fact]
    public void SelfExpSelfSkillExpAndRemoveQuestWorkOnTheLocalPlayerAndStopOnADedicatedServer()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            int toNext = player.ExpToNextLevel;
            // selfexp lowers the experience still needed by its amount; for example, a need of 100
            // drops to 70, and then adding the full original need reaches level 2.
            TestWorld.Run("selfexp 30");
            Assert.Equal(toNext - 30, player.ExpToNextLevel);
            TestWorld.Run("selfexp " + toNext);
            Assert.Equal(2, player.Level);
            Assert.Equal("No Exp below 0..", TestWorld.Run("selfexp -1"));
            Assert.Equal("The number you used is incorrect.", TestWorld.Run("selfexp many"));

            Skill skill = player.Skills.GetAllSkills().Find(_s => _s.MaxLevel > 1);
            TestWorld.Run("selfskillexp " + skill.Name + " 5");
            Assert.Equal(5, skill.Experience);
            Assert.Equal("Skill 'no such skill' is not a skill.", TestWorld.Run("selfskillexp no such skill 5"));

            // Any defined quest will do, so the first key of the quest table is used.
            string questId = new System.Collections.Generic.List<string>(QuestClass.s_Quests.Keys)[0];
            player.QuestJournal.AddQuest(QuestClass.CreateQuest(questId));
            Assert.Equal("No quest with the name 'nosuchquest' was found.", TestWorld.Run("removequest nosuchquest"));
            TestWorld.Run("removequest " + questId);
            Assert.Null(player.QuestJournal.FindQuest(questId));

            // With the dedicated-server flag set, all three commands refuse to run and the skill
            // keeps its 5 experience.
            GameManager.IsDedicatedServer = true;
            Assert.Equal("Execute this command from the ingame console.", TestWorld.Run("selfexp 30"));
            Assert.Equal("Execute this command from the ingame console.", TestWorld.Run("selfskillexp " + skill.Name + " 5"));
            Assert.Equal("Execute this command from the ingame console.", TestWorld.Run("removequest " + questId));
            Assert.Equal(5, skill.Experience);
        }
        finally
        {
            GameManager.IsDedicatedServer = false;
            LocalGame.Stop();
        }
    }
}
