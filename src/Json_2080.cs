/*
 * Request carrying type and a signature from Support.GetSig() at construction.
 */
using UnityEngine;

public class Json_2080 : UnityJsonDataHeader
{
    public int type;
    public string signKey = Support.GetSig();
}
