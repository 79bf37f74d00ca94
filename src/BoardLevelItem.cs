/*
 * Per-level item targets. Each BoardLevelItem pairs an item name with a required count. Its
 * completed count and objective link are skipped by JSON, so they start at their defaults after
 * loading.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

[Serializable]
public class BoardLevelItem {
    public String Item;
    public int Qtde;
    [JsonIgnore]
    public LevelObjective LevelObjective;
    [JsonIgnore]
    public int QtdeCompleted;
}

[Serializable]
public class BoardLevelItems {
    public List<BoardLevelItem> Items = new List<BoardLevelItem>();


    /// <summary>
    /// When no item matches the name, a new item with Qtde 0 is appended, so the lookup never
    /// returns null.
    /// </summary>
    public BoardLevelItem GetItem(String _ItemName) {
        foreach (BoardLevelItem item in Items) {
            if (item.Item == _ItemName) {
                return item;
            }
        }

        BoardLevelItem NewItem = new BoardLevelItem();
        NewItem.Item = _ItemName;
        Items.Add(NewItem);
        return NewItem;
    }

    public bool Completed() {
        foreach (BoardLevelItem item in Items) {
            if (item.QtdeCompleted < item.Qtde) {
                return false;
            }
        }

        return true;
    }
}
