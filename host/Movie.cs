using UnityEngine;

/// <summary>
/// The opening movie of a first login, "Movie" (src does not name it): SimMovieController
/// shows its captions in turn and plays the movie, MovieSceneDataService fills the role's data, and
/// the end or "SkipBtn" (MovieScene) starts the first fight.
/// </summary>
public static class Movie
{
    public static void Build()
    {
        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("MovieSceneDataService").AddComponent<MovieSceneDataService>();
        GameObject root = new GameObject("Movie");
        root.SetActive(false);
        SimMovieController movie = root.AddComponent<SimMovieController>();
        movie.ROOT = Scenes.Add(root.transform, "ROOT", false);
        movie.TEXTS = new[] { Caption(movie.ROOT.transform, "Text0", "91-1-1"), Caption(movie.ROOT.transform, "Text1", "91-1-2"), Caption(movie.ROOT.transform, "Text2", "91-1-3") };
        movie.DURATIONS = new[] { 2f, 2f, 2f };
        movie.Bg = Scenes.Add(root.transform, "Bg", false).AddComponent<UISprite>();
        MovieScene scene = root.AddComponent<MovieScene>();
        scene.MC = movie;
        Scenes.Button(movie.ROOT.transform, "SkipBtn").AddComponent<NotifyOnClick>().Root = scene;
        root.SetActive(true);
    }

    /// <summary>A caption label with its text, as the scene's Localize component would set it.</summary>
    static UILabel Caption(Transform parent, string name, string key)
    {
        UILabel label = Scenes.Label(parent, name);
        label.text = LocalizationManager.Instance.GetLocText(key);
        return label;
    }
}
