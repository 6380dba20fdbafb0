/*
 * Describes thirteen collectible items, keyed by IDs 1 through 13, in three tables of Japanese,
 * English and Chinese names, and pairs those texts with sprites assigned on the component. The
 * constructor fills the tables. GetItemData picks a table by comparing Initializer.language with
 * "Japanese" and then "English", and any other value falls to the Chinese table. It merges that
 * entry's fields with the sprite at the same index in itemSP and itemGetSP. Items 6 and 7 are the
 * only ones flagged for synthesis; each names the other as its partner and names 8 as the result.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSetting : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by item ID, not ID - 1, so element 0 is never read for IDs 1 to 13. Each
    /// array therefore needs at least 14 elements to serve every item. A shorter array makes
    /// GetItemData throw IndexOutOfRangeException for the higher IDs.
    /// </summary>
    public Sprite[] itemSP;
    /// <summary>
    /// Second sprite set, read with the same ID indexing as itemSP and returned as itemGetImage.
    /// </summary>
    public Sprite[] itemGetSP;

    /// <summary>
    /// Unlike HintSetting's tables, these are public instance fields. Each ItemSetting component
    /// builds and owns its own three tables, and other code can read or replace them directly.
    /// </summary>
    public Dictionary<int, ItemSettingBase> itemSetting;
    public Dictionary<int, ItemSettingBase> itemSetting_Overseas;
    public Dictionary<int, ItemSettingBase> itemSetting_Chinese;

    /// <summary>
    /// Fills the tables in the instance constructor, so each component has them as soon as it is
    /// created. itemText and face are empty in every entry. An item with isSynthesis false and -1
    /// in both partner fields cannot be combined.
    /// </summary>
    public ItemSetting(){
        Dictionary<int, ItemSettingBase> its_inst = new Dictionary<int, ItemSettingBase>();
        its_inst.Add(1, new ItemSettingBase{itemNumber = 1,itemName = "チーズ",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(2, new ItemSettingBase{itemNumber = 2,itemName = "おにぎり",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(3, new ItemSettingBase{itemNumber = 3,itemName = "カギ",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(4, new ItemSettingBase{itemNumber = 4,itemName = "マッチ",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(5, new ItemSettingBase{itemNumber = 5,itemName = "パン",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        // Items 6 and 7 form a symmetric pair: each entry's synthesisNumber names the other item,
        // and both give completionNumber 8. Either entry alone therefore names both the partner
        // and the result. The other two tables repeat the same pairing.
        its_inst.Add(6, new ItemSettingBase{itemNumber = 6,itemName = "コルク抜き",itemText = string.Empty,face = string.Empty,isSynthesis = true,synthesisNumber = 7,completionNumber = 8});
        its_inst.Add(7, new ItemSettingBase{itemNumber = 7,itemName = "ボトル",itemText = string.Empty,face = string.Empty,isSynthesis = true,synthesisNumber = 6,completionNumber = 8});
        its_inst.Add(8, new ItemSettingBase{itemNumber = 8,itemName = "宝の地図",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        // IDs 8 and 9 share a name, as do 11 and 12. They remain separate items through their ID
        // and itemNumber, and they can take different sprites from the arrays.
        its_inst.Add(9, new ItemSettingBase{itemNumber = 9,itemName = "宝の地図",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(10, new ItemSettingBase{itemNumber = 10,itemName = "金の棒",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(11, new ItemSettingBase{itemNumber = 11,itemName = "写真",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(12, new ItemSettingBase{itemNumber = 12,itemName = "写真",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(13, new ItemSettingBase{itemNumber = 13,itemName = "小さなカギ",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        // its_inst gets a new dictionary after each assignment, so each table field keeps its own
        // dictionary.
        itemSetting =its_inst;

        its_inst = new Dictionary<int, ItemSettingBase>();
        its_inst.Add(1, new ItemSettingBase{itemNumber = 1,itemName = "Cheese",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(2, new ItemSettingBase{itemNumber = 2,itemName = "Rice Ball",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(3, new ItemSettingBase{itemNumber = 3,itemName = "Key",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(4, new ItemSettingBase{itemNumber = 4,itemName = "Match",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(5, new ItemSettingBase{itemNumber = 5,itemName = "Bread",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(6, new ItemSettingBase{itemNumber = 6,itemName = "Corkscrew",itemText = string.Empty,face = string.Empty,isSynthesis = true,synthesisNumber = 7,completionNumber = 8});
        its_inst.Add(7, new ItemSettingBase{itemNumber = 7,itemName = "Bottle",itemText = string.Empty,face = string.Empty,isSynthesis = true,synthesisNumber = 6,completionNumber = 8});
        its_inst.Add(8, new ItemSettingBase{itemNumber = 8,itemName = "Treasure map",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(9, new ItemSettingBase{itemNumber = 9,itemName = "Treasure map",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(10, new ItemSettingBase{itemNumber = 10,itemName = "Gold Bar",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(11, new ItemSettingBase{itemNumber = 11,itemName = "Photo",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(12, new ItemSettingBase{itemNumber = 12,itemName = "Photo",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(13, new ItemSettingBase{itemNumber = 13,itemName = "Small Key",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        itemSetting_Overseas =its_inst;

        its_inst = new Dictionary<int, ItemSettingBase>();
        its_inst.Add(1, new ItemSettingBase{itemNumber = 1,itemName = "奶酪",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(2, new ItemSettingBase{itemNumber = 2,itemName = "饭团",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(3, new ItemSettingBase{itemNumber = 3,itemName = "钥匙",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(4, new ItemSettingBase{itemNumber = 4,itemName = "火柴",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(5, new ItemSettingBase{itemNumber = 5,itemName = "面包",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(6, new ItemSettingBase{itemNumber = 6,itemName = "开栓器",itemText = string.Empty,face = string.Empty,isSynthesis = true,synthesisNumber = 7,completionNumber = 8});
        its_inst.Add(7, new ItemSettingBase{itemNumber = 7,itemName = "瓶子",itemText = string.Empty,face = string.Empty,isSynthesis = true,synthesisNumber = 6,completionNumber = 8});
        its_inst.Add(8, new ItemSettingBase{itemNumber = 8,itemName = "藏宝图",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(9, new ItemSettingBase{itemNumber = 9,itemName = "藏宝图",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(10, new ItemSettingBase{itemNumber = 10,itemName = "金棒",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(11, new ItemSettingBase{itemNumber = 11,itemName = "照片",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(12, new ItemSettingBase{itemNumber = 12,itemName = "照片",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        its_inst.Add(13, new ItemSettingBase{itemNumber = 13,itemName = "小钥匙",itemText = string.Empty,face = string.Empty,isSynthesis = false,synthesisNumber = -1,completionNumber = -1});
        itemSetting_Chinese =its_inst;
        
    }

    /// <summary>
    /// Builds a fresh ItemSettingBase field by field from the selected language's entry and adds
    /// the two sprites that the table entries leave unset. Changing the returned object does not
    /// change the tables. An unknown ID throws KeyNotFoundException at the first dictionary read,
    /// before the sprite arrays are touched. An ID that exists in the tables but lies beyond an
    /// array's length throws at the sprite line instead.
    /// </summary>
    public ItemSettingBase GetItemData(int itemID)
    {
        ItemSettingBase itemsetting_inst = new ItemSettingBase();

        // The sprite reads are the same in all three branches; only the text table differs.
        if(Initializer.language == "Japanese"){
            itemsetting_inst.itemNumber = itemSetting[itemID].itemNumber;
            itemsetting_inst.itemName = itemSetting[itemID].itemName;
            itemsetting_inst.itemText = itemSetting[itemID].itemText;
            itemsetting_inst.itemImage = itemSP[itemID];
            itemsetting_inst.itemGetImage = itemGetSP[itemID];
            itemsetting_inst.face = itemSetting[itemID].face;
            itemsetting_inst.isSynthesis = itemSetting[itemID].isSynthesis;
            itemsetting_inst.synthesisNumber = itemSetting[itemID].synthesisNumber;
            itemsetting_inst.completionNumber = itemSetting[itemID].completionNumber;
        } else if(Initializer.language == "English"){
            itemsetting_inst.itemNumber = itemSetting_Overseas[itemID].itemNumber;
            itemsetting_inst.itemName = itemSetting_Overseas[itemID].itemName;
            itemsetting_inst.itemText = itemSetting_Overseas[itemID].itemText;
            itemsetting_inst.itemImage = itemSP[itemID];
            itemsetting_inst.itemGetImage = itemGetSP[itemID];
            itemsetting_inst.face = itemSetting_Overseas[itemID].face;
            itemsetting_inst.isSynthesis = itemSetting_Overseas[itemID].isSynthesis;
            itemsetting_inst.synthesisNumber = itemSetting_Overseas[itemID].synthesisNumber;
            itemsetting_inst.completionNumber = itemSetting_Overseas[itemID].completionNumber;
        } else {
            itemsetting_inst.itemNumber = itemSetting_Chinese[itemID].itemNumber;
            itemsetting_inst.itemName = itemSetting_Chinese[itemID].itemName;
            itemsetting_inst.itemText = itemSetting_Chinese[itemID].itemText;
            itemsetting_inst.itemImage = itemSP[itemID];
            itemsetting_inst.itemGetImage = itemGetSP[itemID];
            itemsetting_inst.face = itemSetting_Chinese[itemID].face;
            itemsetting_inst.isSynthesis = itemSetting_Chinese[itemID].isSynthesis;
            itemsetting_inst.synthesisNumber = itemSetting_Chinese[itemID].synthesisNumber;
            itemsetting_inst.completionNumber = itemSetting_Chinese[itemID].completionNumber;
        }
        
        return itemsetting_inst;
    }
}

/// <summary>
/// Item record used both for table entries and for GetItemData results. The two sprite fields are
/// only filled in by GetItemData.
/// </summary>
public class ItemSettingBase
{
    public int itemNumber;
    public string itemName;
    public string itemText;
    public Sprite itemImage;
    public Sprite itemGetImage;
    public string face;

    /// <summary>
    /// isSynthesis marks an item that can be combined. synthesisNumber is the partner item's ID and
    /// completionNumber is the ID of the item produced; both are -1 when isSynthesis is false.
    /// </summary>
    public bool isSynthesis;
    public int synthesisNumber;
    public int completionNumber;
}
