/// <summary>
/// Shows a counted number: the text to show and the digit sprites that show it (StepOption calls
/// it at each step of its count).
/// </summary>
public delegate void SetLabelFn(string text, UISprite[] nums);
