namespace telvaTro.Factories {
/// <summary>
/// Marks the ship logic classes the ship factory methods create.
/// </summary>
public interface IGenericLogicShip {
}
}
