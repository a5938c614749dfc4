/// <summary>
/// Delegate taking one untyped argument and returning an untyped result that callers must cast.
/// </summary>
public delegate object Function(object pars);
