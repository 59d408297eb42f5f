/// <summary>
/// Four values, numbered 0 to 3 in this order: ORDINARY, DEPRESSED, EXCITED, FRIGHTENED.
/// </summary>
public enum ExpressionsType { ORDINARY, DEPRESSED, EXCITED, FRIGHTENED }
