/*
 * Holds received game data and turns its comma-separated arenaList and skinList strings into lists
 * of integer ids. Each getter calls parse, which clears and refills both lists, so the returned
 * list is the same instance rewritten on every call.
 */
using System;
using System.Collections.Generic;

public class RecvGameDataContent 
{
	public int coin;
	public int diamond;
	public string arenaList = string.Empty;
    public string skinList = string.Empty;
    private List<int> m_listUnlockArenaId = new List<int>();
    private List<int> m_listUnlockSkinId = new List<int>();

    public void parse()
    {
        m_listUnlockArenaId.Clear();
        m_listUnlockSkinId.Clear();
        // An empty string leaves the list empty. Otherwise every piece must be an integer, since
        // int.Parse throws on anything else, including the empty piece in 1,,2. Example: 3,5 gives
        // [3, 5].
        if (arenaList != string.Empty)
        {
            string[] listStr = arenaList.Split(',');

            for (int i = 0; i < listStr.Length; ++i)
            {
                m_listUnlockArenaId.Add(int.Parse(listStr[i]));
            }
        }
        if (skinList != string.Empty)
        {
            string[] listStr = skinList.Split(',');
            for (int i = 0; i < listStr.Length; ++i)
            {
                m_listUnlockSkinId.Add(int.Parse(listStr[i]));
            }
        }

    }
    public List<int> getUnlockArenaList()
    {
        parse();
        return m_listUnlockArenaId;
    }

    public List<int> getUnlockSkinList()
    {
        parse();
        return m_listUnlockSkinId;
    }
}
