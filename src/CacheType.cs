/*
 * Lists four cache kinds; Undefined comes first, so it is the default value.
 */
using System;
using System.Xml.Serialization;


public enum CacheType
{
    Undefined,
    Texture2D,

    PNG,

    Object,
}
