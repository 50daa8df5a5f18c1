/*
 * Empty UIC subtype that UIC_Root checks by type when it handles back clicks.
 */
using UnityEngine;

public class UIC_HeroSelection : UIC
{
}
