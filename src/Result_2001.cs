/*
 * Response shape holding a version number and a list of word entries, each wrapping one string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_2001 : Result_JsonBase
{
    public Result_2001_Inner data;

    public class Result_2001_Inner
    {
        public int version;
        public List<Result_2001_InnerInner> WordList;
        public class Result_2001_InnerInner
        {
            public string word;
        }
    }
}
