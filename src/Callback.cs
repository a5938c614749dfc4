/// <summary>
/// Delegate taking one untyped argument and returning nothing, so callers must cast pars
/// themselves.
/// </summary>
public delegate void Callback(object pars);
