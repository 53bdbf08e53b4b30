/*
 * Holds one level's settings, starting from fixed defaults, and parse() copies in whichever keys a
 * Hashtable supplies. Each entry of its "params" list becomes a LevelOptionInfo of the subclass
 * its name maps to. That option parses its own entry before being appended to options.
 */
using KGFUtils.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelInfo
{
    private int _difficulty;

    private int _etalonTime;

    private int _fieldLength;

    private int _fieldWidth;

    private List<LevelOptionInfo> _options;

    private int _markerValue;

    private int _segmentHorizontalLineValue;

    private int _segmentVerticalLineValue;

    /// <summary>
    /// Defaults are difficulty 30, etalonTime 120, a 30 by 6 field and an empty option list;
    /// markerValue and both segment values start at 0.
    /// </summary>
    public LevelInfo()
    {
        _difficulty = 30;
        _etalonTime = 120;
        _fieldLength = 30;
        _fieldWidth = 6;
        _options = new List<LevelOptionInfo>();
    }

    public int difficulty
    {
        get
        {
            return _difficulty;
        }
        set
        {
            _difficulty = value;
        }
    }

    public int etalonTime
    {
        get
        {
            return _etalonTime;
        }
        set
        {
            _etalonTime = value;
        }
    }

    public int length
    {
        get
        {
            return _fieldLength;
        }
        set
        {
            _fieldLength = value;
        }
    }

    public int width
    {
        get
        {
            return _fieldWidth;
        }
        set
        {
            _fieldWidth = value;
        }
    }

    public int markerValue
    {
        get
        {
            return _markerValue;
        }
        set
        {
            _markerValue = value;
        }
    }

    public int segmentHorizontalLineValue
    {
        get
        {
            return _segmentHorizontalLineValue;
        }
        set
        {
            _segmentHorizontalLineValue = value;
        }
    }

    public int segmentVerticalLineValue
    {
        get
        {
            return _segmentVerticalLineValue;
        }
        set
        {
            _segmentVerticalLineValue = value;
        }
    }

    public List<LevelOptionInfo> options
    {
        get
        {
            return _options;
        }
        set
        {
            _options = value;
        }
    }

    /// <summary>
    /// Absent keys leave the current value untouched, so a partial table overrides only what it
    /// names. Each (int) cast unboxes, so a value boxed as another numeric type such as long or
    /// double throws InvalidCastException.
    /// </summary>
    public void parse(Hashtable levelHashtable)
    {
        if (levelHashtable.ContainsKey("difficulty"))
        {
            difficulty = (int)levelHashtable["difficulty"];
        }
        if (levelHashtable.ContainsKey("etalonTime"))
        {
            etalonTime = (int)levelHashtable["etalonTime"];
        }
        // The table keys fieldLength and fieldWidth feed the length and width properties.
        if (levelHashtable.ContainsKey("fieldLength"))
        {
            length = (int)levelHashtable["fieldLength"];
        }
        if (levelHashtable.ContainsKey("fieldWidth"))
        {
            width = (int)levelHashtable["fieldWidth"];
        }
         if (levelHashtable.ContainsKey("markerValue"))
        {
            markerValue = (int)levelHashtable["markerValue"];
        }
        if (levelHashtable.ContainsKey("segmentHorizontalLineValue"))
        {
            segmentHorizontalLineValue = (int)levelHashtable["segmentHorizontalLineValue"];
        }
        if (levelHashtable.ContainsKey("segmentVerticalLineValue"))
        {
            segmentVerticalLineValue = (int)levelHashtable["segmentVerticalLineValue"];
        }
        if (levelHashtable.ContainsKey("params"))
        {
            // Each list item must be a Hashtable; items without a "name" key are skipped without
            // error.
            ArrayList paramsList = (ArrayList)levelHashtable["params"];
            for (int i = 0; i < paramsList.Count; i++)
            {
                Hashtable paramsItem = (Hashtable)paramsList[i];
                if (paramsItem.ContainsKey("name"))
                {
                    LevelOptionInfo.Type type = LevelOptionInfo.getType((string)paramsItem["name"]);
                    LevelOptionInfo levelOptionInfo = null;
                    // Names that map to none of the three special types still yield a plain
                    // LevelOptionInfo, so every named entry produces one option.
                    if (type == LevelOptionInfo.Type.eBonus)
                    {
                        levelOptionInfo = new BonusOptionInfo();
                    }
                    else if (type == LevelOptionInfo.Type.eCloudOfGas)
                    {
                        levelOptionInfo = new CloudOfGasOptionInfo();
                    }
                    else if (type == LevelOptionInfo.Type.eAirplane)
                    {
                        levelOptionInfo = new AirplaneOptionInfo();
                    }
                    else
                    {
                        levelOptionInfo = new LevelOptionInfo();
                    }
                    levelOptionInfo.parse(paramsItem);
                    // Options are appended, not replaced, so calling parse twice on one instance
                    // accumulates both lists.
                    options.Add(levelOptionInfo);
                }
            }
        }
    }
}
