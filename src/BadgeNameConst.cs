/// <summary>
/// Groups badge identifier strings into two nested sets of nine constants, one with the
/// music_badge_ prefix and one with Dinosaur_badge_, numbered 1 to 9. Each ends in a single level
/// digit, the form BadgeUtil.GetBageName splits into a name and a level.
/// </summary>
public class BadgeNameConst
{
	public class MusicBage
	{
		public const string MUSIC_BADGE_1 = "music_badge_1";

		public const string MUSIC_BADGE_2 = "music_badge_2";

		public const string MUSIC_BADGE_3 = "music_badge_3";

		public const string MUSIC_BADGE_4 = "music_badge_4";

		public const string MUSIC_BADGE_5 = "music_badge_5";

		public const string MUSIC_BADGE_6 = "music_badge_6";

		public const string MUSIC_BADGE_7 = "music_badge_7";

		public const string MUSIC_BADGE_8 = "music_badge_8";

		public const string MUSIC_BADGE_9 = "music_badge_9";
	}

	public class DinosaurBage
	{
		public const string badge_1 = "Dinosaur_badge_1";

		public const string badge_2 = "Dinosaur_badge_2";

		public const string badge_3 = "Dinosaur_badge_3";

		public const string badge_4 = "Dinosaur_badge_4";

		public const string badge_5 = "Dinosaur_badge_5";

		public const string badge_6 = "Dinosaur_badge_6";

		public const string badge_7 = "Dinosaur_badge_7";

		public const string badge_8 = "Dinosaur_badge_8";

		public const string badge_9 = "Dinosaur_badge_9";
	}
}
