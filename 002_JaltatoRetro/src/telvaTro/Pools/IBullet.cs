namespace telvaTro.Pools {
/// <summary>
/// Marks the bullet classes kept in the bullet pools.
/// </summary>
public interface IBullet {
}
}
