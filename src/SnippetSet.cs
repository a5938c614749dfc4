/*
 * A named list of audio snippets that GetNext steps through in order, wrapping back to the start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnippetSet
{
    public string ID;
    public int num;  // for ordered sequence iteration
    public List<AudioSnippet> List = new List<AudioSnippet>();
    public AudioSnippet GetRandom()
    {
        return null;
    }
    public AudioSnippet GetNext()
    {
        // num is 1-based. With 3 snippets, successive calls return items 0, 1, 2, then 0 again.
        // With an empty List, num becomes 1 and reading List[0] throws.
        num = num + 1;
        if (num > List.Count)
        {
            num = 1;
        }
        return List[num - 1];
    }
}
