/// <summary>
/// The values follow declaration order, so ataque is 0, and reordering renumbers them.
/// </summary>
public enum TurnoDescarte {ataque, amagueDefiende, defiende, resultado, retrucaAtaque, retrucaDefensa, nadie}
