/*
 * Holds the data for one menu entry, including its red-dot flag.
 */
using System;

public class MenuModel
{
    public int ID;
    public bool showRedDot;
    public string Name = String.Empty;
    public bool isActive = true;
}
