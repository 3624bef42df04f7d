/*
 * Checks the web link, the copyable URL button and the action button in the loaded scene. It reads
 * opened URLs from the captured output and the ray state from the UI manager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UIControlTests
{
    static int OpenedUrls()
    {
        // The host writes each opened URL as a line with this prefix and the WebLinkURL setting.
        return Play.Output.ToString().Split('\n').Count(line => line.StartsWith("[open url] " + Host.Setting("WebLinkURL")));
    }

    [Fact]
    public void TheWebLinkOpensItsUrlAfterItsDelayOnlyWhenTheNetworkIsReachable()
    {
        Play.Start();
        Program.Click("WebLinkButton");
        // Nothing opens at once and one URL opens by half a second; with the network unreachable,
        // nothing opens.
        Assert.Equal(0, OpenedUrls());
        Host.Run(0.5f);
        Assert.Equal(1, OpenedUrls());

        Play.Start("InternetReachability=NotReachable");
        Program.Click("WebLinkButton");
        Host.Run(1);
        Assert.Equal(0, OpenedUrls());
    }

    [Fact]
    public void CopyTakesTheUrlOnlyWithTheSettingsFlag()
    {
        Play.Start();
        UIBtnWWW source = UIBtnWWW.Create("Source", Vector3.zero);
        source.URL = "http://127.0.0.1/source";
        source.width = 30;

        UIBtnWWW copy = UIBtnWWW.Create("Copy", Vector3.zero);
        // Appearance copies the width but not the URL, Settings copies the URL, and Copy without
        // flags copies it as well.
        copy.Copy(source, ControlCopyFlags.Appearance);
        Assert.Null(copy.URL);
        Assert.Equal(30, copy.width);
        copy.Copy(source, ControlCopyFlags.Settings);
        Assert.Equal(source.URL, copy.URL);

        UIBtnWWW whole = UIBtnWWW.Create("Whole", Vector3.zero);
        whole.Copy(source);
        Assert.Equal(source.URL, whole.URL);
    }

    [Fact]
    public void TheActionButtonSetsTheRayStateFromTheControlStateItsInputLeaves()
    {
        Play.Start();
        UIActionBtn action = GameObject.Find("ActionButton").GetComponent<UIActionBtn>();
        Program.Click("ActionButton");
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Momentary, UIManager.instance.RayActive);

        UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Inactive;
        // A hidden button ignores the click, so the Inactive state set by hand stays.
        action.Hide(true);
        Program.Click("ActionButton");
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Inactive, UIManager.instance.RayActive);

        action.Hide(false);
        // With repeat on, the click's frame sets Constant and the following frame sets Inactive.
        action.repeat = true;
        Host.Click(Camera.main.WorldToScreenPoint(action.transform.position + new Vector3(action.width / 2, action.height / 2, 0)));
        Host.Frame();
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Constant, UIManager.instance.RayActive);
        Host.Frame();
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Inactive, UIManager.instance.RayActive);
    }
}
