/// <summary>
/// Two teams; other code compares team strings against these member names through ToString.
/// </summary>
public enum EquipoAoB {EquipoA, EquipoB}
