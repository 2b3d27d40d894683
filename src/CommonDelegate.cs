/// <summary>
/// Three parameterless void delegate types that serve as callback signatures.
/// </summary>
public delegate void WaitTimeToCallMethod();

public delegate void BtnOnClick();

public delegate void ClearShopPropItemShowNumDel();
