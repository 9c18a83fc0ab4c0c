// Stand-in for the Futile sprite library: plain nodes that keep what the plug-in sets on them, and a
// container that keeps its children in the order they were added. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public enum FLabelAlignment
{
    Center,
    Left
}

public class FNode
{
    public float x;
    public float y;
    public float alpha = 1f;
    public float scale = 1f;
    public bool isVisible = true;
    public Color color = Color.white;
}

public class FSprite : FNode
{
    public float width;
    public float height;

    public FSprite(string elementName, bool quadType)
    {
    }
}

public class FLabel : FNode
{
    public string text;
    public FLabelAlignment alignment;

    public FLabel(string fontName, string text)
    {
        this.text = text;
    }
}

public class FContainer
{
    public readonly List<FNode> children = new List<FNode>();

    public void AddChild(FNode node)
    {
        children.Add(node);
    }
}
