/*
 * Request holding only the signature from Support.GetSig(), set at construction.
 */
using UnityEngine;

public class Json_2092 : UnityJsonDataHeader
{
    public string signKey = Support.GetSig();
}
