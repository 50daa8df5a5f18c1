/*
 * Configed marks parsed data, and subclasses override Config to parse it once.
 */
using UnityEngine;

public class BaseXmlVO
{
    public bool Configed = false;

    public virtual void Config()
    {
    }
}
