// A war between two users: the first to reach goalCount of its goal wins.
public class WarData
{
	public WarGoalType goalType;
	public int goalCount;
	public int uid1Count;
	public int uid2Count;
	public string uid1;
	public string uid2;
}
