/*
 * Checks the parts of the scene outside the desktop's windows: the background VideoPlayer, the
 * image effects and compute shader on the round's camera, and the PlayerActions input wrapper. The
 * camera checks read the records that Blit and Dispatch leave. They walk back from the camera's
 * final texture through drawnFrom.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Video;
using Xunit;

// The background video, the camera's image effects and the input action collection.
public class EngineSceneTests : Play
{
    [Fact]
    public void TheBackgroundVideoPlaysARandomClipAndTheButtonTogglesIt()
    {
        VideoPlayer video = Object.FindObjectOfType<VideoPlayer>();
        Assert.Contains(video.clip.name, new[] { "CircuitLoop", "DataRain" });
        Assert.True(video.isPlaying);
        Run("click VideoButton");
        Assert.False(video.isPlaying);
        Run("click VideoButton");
        Assert.True(video.isPlaying);
    }

    [Fact]
    public void TheRoundsCameraAppliesItsImageEffectsAndFillsItsComputeTexture()
    {
        StartRound();
        Camera camera = Object.FindObjectOfType<Camera>();
        RenderTexture frame = camera.targetTexture;
        Assert.Equal("Hidden/BleedingColors", frame.drawnWith.shader.name);
        Assert.Equal((3f, 0.5f), (frame.drawnWith.GetFloat("_Intensity"), frame.drawnWith.GetFloat("_ValueX")));
        // The step before the last one was a plain copy of an earlier texture.
        Assert.Null(frame.drawnFrom.drawnWith);
        Assert.NotNull(frame.drawnFrom.drawnFrom);

        camera.GetComponent<BWEffect>().intensity = 0.7f;
        // After a frame with intensity 0.7, that same step draws with BWDiffuse and passes 0.7 as
        // _bwBlend.
        Run("wait 0.01");
        Material bw = camera.targetTexture.drawnFrom.drawnWith;
        Assert.Equal(("Hidden/BWDiffuse", 0.7f), (bw.shader.name, bw.GetFloat("_bwBlend")));

        ComputeShader compute = camera.GetComponent<ShaderToTexture>().shader;
        Assert.Equal(new[] { 32, 32, 1 }, compute.dispatchedGroups);
        Assert.Equal((256, 256, true), (compute.dispatchedTexture.width, compute.dispatchedTexture.height, compute.dispatchedTexture.enableRandomWrite));
        Assert.NotNull(camera.GetComponent<DiyEffect__FullOnly>());
    }

    [Fact]
    public void PlayerActionsWrapsAnEmptyAssetUntilDisposed()
    {
        PlayerActions actions = new PlayerActions();
        Assert.Equal("PlayerActions", actions.asset.name);
        Assert.Empty(actions);
        Assert.Empty(actions.controlSchemes);
        Assert.False(actions.Contains(new InputAction()));
        actions.Enable();
        actions.Disable();
        actions.bindingMask = new InputBinding { groups = "Keyboard" };
        Assert.Equal("Keyboard", actions.asset.bindingMask.Value.groups);
        Assert.Null(actions.devices);

        actions.Dispose();
        // The check runs a frame after Dispose and uses ==. Unity makes == null true for a
        // destroyed object even while its reference is still held.
        Run("wait 0.01");
        Assert.True(actions.asset == null);
    }
}
