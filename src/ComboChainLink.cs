/*
 * An immutable named step of a combo chain; ToString returns the name, so a chain prints as joined
 * names.
 */
using UnityEngine;

public class ComboChainLink
{
    private string _linkName;
    
    public ComboChainLink ( string linkName )
    {
        _linkName = linkName;
    }
    
    public string LinkName { get { return _linkName; } }
    
    public override string ToString()
    {
        return _linkName;
    }
}
