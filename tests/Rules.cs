/*
 * Checks the guards and rules the jobs rely on by calling game methods directly beside panel
 * presses, then reading the screen or the managers' fields.
 */
using Xunit;

/// <summary>
/// The rules the jobs rest on: the dig and drop guards, the clock's bonus and the saved stage.
/// </summary>
public class Rules : Play
{
    [Fact]
    public void DiggingAndDroppingNeedTheRightCommandBucketAndJob()
    {
        Start(true, null, ToMarker, Do("press ExcavatorPanel.OnRelease", "wait 0.1"));
        // A Release with an empty bucket, by button or by direct call, changes neither the pile
        // nor the truck.
        PlayerManager.Instance.excavatorController.Release();
        Run(Do("wait 0.1"));
        Assert.Contains("dirt at (-2, 0, 20) heading 0 scale 1.00", Screen);
        Assert.Contains("truck load at (2, 0, 20) heading 0 scale 0.00", Screen);

        Run(Do("press ExcavatorPanel.OnPick", "wait 0.1"));
        // A second Pick with a full bucket takes nothing, so the pile stays one scoop down at
        // 0.67.
        PlayerManager.Instance.excavatorController.Pick();
        Run(Do("wait 0.1"));
        Assert.Contains("dirt at (-2, 0, 20) heading 0 scale 0.67", Screen);

        // Dropping into or picking from the second job's colliders leaves their sizeIndex at 0.
        var other = DirtManager.Instance.CurrentLevel[1];
        PlayerManager.Instance.excavatorController.Release();
        other.truckCollider.DropDirt();
        Assert.Equal(0, other.truckCollider.sizeIndex);
        Run(Do("wait 0.1", "press ExcavatorPanel.OnPick"));
        other.dirtCollider.PickDirt();
        Assert.Equal(0, other.dirtCollider.sizeIndex);
    }

    [Fact]
    public void AddTimeGivesFiftySecondsAndATenthAndTheSavedStageOnlyRises()
    {
        Start(true, null, Do("wait 0.1"));
        TimeManager.Instance.currentTime = 30;
        TimeManager.Instance.AddTime();
        // 30 + 50 + 3 (a tenth of 30) = 83.
        Assert.Equal(83f, TimeManager.Instance.currentTime, 3);

        GameManager.Instance.stage = 3;
        GameManager.Instance.Save();
        GameManager.Instance.stage = 1;
        GameManager.Instance.Save();
        // Saving stage 1 after stage 3 keeps the maximum at 3.
        Assert.Equal(3, GameManager.Instance.GetMaxStage());

        GameManager.Instance.SelectStage(6);
        Run(Do("wait 0.1"));
        Assert.Contains("scene 0", Screen);
    }
}
