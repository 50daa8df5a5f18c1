/*
 * Root of the story scene. Clicking an object whose name contains SkipBtn ends the sequence
 * through SimMovieController.JumpToNext and hides that button.
 */
using System;
using UnityEngine;
/// <summary>
/// 剧情页面
/// </summary>
public class MovieScene : NotifyOnClickRoot
{
    public SimMovieController MC;
 
    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
        if (sender.name.Contains("SkipBtn"))
        {
            MC.JumpToNext();
            sender.SetActive(false);
        }
    }
}
