namespace JaltatoRetro
{
	/// <summary>
	/// Codes a weapon view passes to BulletShooterView.Fire for the kind of shot it fires; plain
	/// weapons pass 0.
	/// </summary>
	public static class ToTeam
	{
		public const int ENEMY = 1;
		public const int PLAYERBOMB = 2;
		public const int PLAYERTORPEDO = 3;
	}
}
