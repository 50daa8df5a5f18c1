/*
 * Panel controller that adds no behavior beyond its UIC base.
 */
using UnityEngine;

public class UIC_2_BattleConfig : UIC
{

}
