/*
 * Holds one page of text labels and updates or draws them together. When isSequential is set, only
 * the first revealedCount labels are processed. AdvanceReveal raises that count and clears
 * isSequential once the count reaches the label total, after which all labels are processed again.
 */
using System.Collections.Generic;

/// <summary>
/// A page of text labels shown together.
/// </summary>
public sealed class Section
{
    public List<TextLabel> elements;
    public bool pendingReveal;
    public bool isSequential;
    private int revealedCount;

    public Section()
    {
        elements = new List<TextLabel>();
        pendingReveal = false;
        isSequential = false;
        // Starts at 1, so a sequential page shows its first label immediately.
        revealedCount = 1;
    }

    public void UpdateElements()
    {
        if ( isSequential )
        {
            for ( int i = 0; i < revealedCount; i++ )
            {
                elements[ i ].Update( SceneManager.GetInput() );
            }
            return;
        }

        foreach ( TextLabel element in elements )
        {
            element.Update( SceneManager.GetInput() );
        }
    }

    public void DrawElements()
    {
        if ( isSequential )
        {
            for ( int i = 0; i < revealedCount; i++ )
            {
                elements[ i ].Draw();
            }
            return;
        }

        foreach ( TextLabel element in elements )
        {
            element.Draw();
        }
    }

    public void AdvanceReveal()
    {
        revealedCount++;
        // With 3 labels, two calls take revealedCount from 1 to 3 and clear isSequential.
        if ( revealedCount >= elements.Count )
        {
            isSequential = false;
        }
    }

    public void DropElements()
    {
        foreach ( TextLabel element in elements )
        {
            element.Drop();
        }
        pendingReveal = false;
    }
}
