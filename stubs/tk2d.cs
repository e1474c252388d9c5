// Stand-in for 2D Toolkit (tk2d), the sprite, text and UI package that the scenes are built with.
// Text meshes and sprites hold their state and draw nothing. A button is clicked by the host (the
// toolkit's own touch handling is not rebuilt): the click sends the button's message to its target.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class tk2dSprite : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    public virtual void Click()
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
    }
}

/// <summary>A button that holds an on/off state; a click flips it before its message is sent.</summary>
public class tk2dUIToggleButton : tk2dUIItem
{
    public bool IsOn = true;

    public override void Click()
    {
        IsOn = !IsOn;
        base.Click();
    }
}
