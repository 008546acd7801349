using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 24: the message box shows the text given to MessageBox.Show, and its OK button closes it.
public class MessageBoxTests
{
    [Fact]
    public void ShowThenOkHidesTheBox()
    {
        Host.Reset();
        MessageBox mb = null;
        Host.RegisterScene("msg", () =>
        {
            var ui = new GameObject("MessageBox");
            mb = ui.AddComponent<MessageBox>();
            mb.Box = new GameObject("Box");
            mb.Box.transform.SetParent(ui.transform);
            mb.Box.SetActive(false);
            mb.Msg = new GameObject("Msg").AddComponent<Text>();
            mb.Msg.transform.SetParent(mb.Box.transform);
            mb.OK = new GameObject("OK").AddComponent<Button>();
            mb.OK.transform.SetParent(mb.Box.transform);
        });
        Host.Open("msg");
        Host.Frame();
        Assert.False(mb.Box.activeSelf);

        MessageBox.Show("游戏储存完毕");
        Host.Frame();
        Assert.True(mb.Box.activeSelf);
        Assert.Equal("游戏储存完毕", mb.Msg.text);

        mb.OK.onClick.Invoke();
        Host.Frame();
        Assert.False(mb.Box.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
