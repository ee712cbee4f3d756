/// <summary>
/// The values follow declaration order, so isNormal is 0, and inserting or reordering members
/// renumbers them.
/// </summary>
public enum TipoCarta {isNormal, isEspecial, isSuerte, isComodin, isDoble, isAtaque, isDefensa}
