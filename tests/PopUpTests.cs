/*
 * Checks the pop-up manager's three forms, which are chosen by how many callbacks are passed. It
 * also checks the stack, where a newer pop-up hides the one beneath it until it is removed. The
 * keys J, K and L open forms whose buttons print to the console that SceneTest captures.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopUpTests : SceneTest
{
    /// <summary>
    /// FindObjectsOfType skips inactive objects, so only the buttons of the pop-up on top are
    /// listed, by object name.
    /// </summary>
    static string ShownButtons() => string.Join(" ", Object.FindObjectsOfType<Button>()
        .Where(b => b.transform.parent?.gameObject.name == "PopUp(Clone)").Select(b => b.gameObject.name));

    [Fact]
    public void EachFormShowsItsTextsAndOnlyItsButtons()
    {
        string ran = "";
        // Three callbacks give Yes No Cancel, two give Yes No, and one gives Ok. Only the clicked
        // button's callback runs, so ran ends as "ok".
        ALTPopUpManager.Instance.createPopUp("T1", "C1", () => ran += "yes", () => ran += "no", () => ran += "cancel");
        Assert.Equal("Yes No Cancel", ShownButtons());
        ALTPopUpManager.Instance.createPopUp("T2", "C2", () => ran += "yes", () => ran += "no");
        Assert.Equal("Yes No", ShownButtons());
        ALTPopUpManager.Instance.createPopUp("T3", "C3", () => ran += "ok");
        Assert.Equal("Ok", ShownButtons());
        Assert.Equal("T3 C3", TextOf("Title") + " " + TextOf("Content"));
        Run("click Ok");
        Assert.Equal("ok", ran);
        Assert.Null(Find("PopUp(Clone)"));
    }

    [Fact]
    public void KeysOpenTheFormsAndButtonsPrintAndRemove()
    {
        foreach (var (key, button, said) in new[] { ("J", "Yes", "Btn Yes!"), ("K", "No", "Btn no!"), ("J", "Cancel", "Btn cancel!"), ("L", "Ok", "Btn ok!") })
        {
            Run("key " + key);
            Run("click " + button);
            // Carriage returns are stripped so the check matches the printed line under either
            // newline style.
            Assert.EndsWith(said + "\n", console.ToString().Replace("\r", ""));
            Assert.Null(Find("PopUp(Clone)"));
        }
    }

    [Fact]
    public void ANewPopUpHidesTheOneUnderItUntilItIsRemoved()
    {
        Run("key J");
        GameObject first = Find("PopUp(Clone)");
        Run("key K");
        Assert.False(first.activeInHierarchy);
        Assert.Equal("Hello from yes no", TextOf("Content"));
        // Removing the top pop-up shows the first one again, with its content and all three
        // buttons.
        ALTPopUpManager.Instance.removePopUp();
        Assert.Same(first, Find("PopUp(Clone)"));
        Assert.Equal("Hello from yes no cancel", TextOf("Content"));
        Assert.Equal("Yes No Cancel", ShownButtons());
    }
}
