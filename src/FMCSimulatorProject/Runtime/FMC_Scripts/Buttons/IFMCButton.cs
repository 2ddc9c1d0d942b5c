/// <summary>
/// Two empty interfaces that declare no members.
/// </summary>
public interface IFMCButton { }

public interface IFMCFunctional { }
