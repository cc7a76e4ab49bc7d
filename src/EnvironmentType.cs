/// <summary>
/// Four environment kinds plus None, which comes last with value 4.
/// </summary>
public enum EnvironmentType {
    Rocky,
    Farm,
    City,
    Forest,
    None
}
