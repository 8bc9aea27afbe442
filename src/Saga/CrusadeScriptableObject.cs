/*
 * Defines the crusade master data: a ScriptableObject holding a list of CrusadeMaster entries.
 * Each entry gives a battle id, the chest and symbol positions and ids, and the stage id used for
 * the battle. Both classes have copy constructors for taking data out of a loaded asset.
 */
using System;
using System.Collections.Generic;
using Saga;
using UnityEngine;

namespace Saga
{
    [Serializable]
    public class CrusadeScriptableObject : ScriptableObject
    {
        public List<CrusadeMaster> objects;

        public CrusadeScriptableObject()
        {
        }

        public CrusadeScriptableObject(CrusadeScriptableObject _base)
        {

            // The new list holds the same CrusadeMaster references as the source, so entries are
            // shared rather than duplicated.
            objects = new List<CrusadeMaster>(_base.objects);
        }
    }

    /// <summary>
    /// CrusadeMasterクラス.
    /// </summary>
    [Serializable]
    public class CrusadeMaster
    {
        /// <summary>
        /// バトルID.
        /// </summary>
        public int battleId = 0;
        /// <summary>
        /// お宝配置.
        /// </summary>
        public Vector2 tresureBoxPos = Vector2.zero;
        /// <summary>
        /// お宝ID.
        /// </summary>
        public int tresureId = 0;
        /// <summary>
        /// シンボル配置.
        /// </summary>
        public Vector2 symbolPos = Vector2.zero;
        /// <summary>
        /// シンボルID.
        /// </summary>
        public int symbolId = 0;
        /// <summary>
        /// ステージID.
        /// </summary>
        public int stageId = 0;


        public CrusadeMaster() { }

        public CrusadeMaster(CrusadeMaster _base)
        {
            // A null source leaves every field at its default of zero.
            if (_base == null) return;
            battleId = _base.battleId;
            tresureId = _base.tresureId;
            tresureBoxPos = _base.tresureBoxPos;
            symbolId = _base.symbolId;
            symbolPos = _base.symbolPos;
            stageId = _base.stageId;
        }

        //遠征マスターのファイルパスを入手する
        public static string GetFilePath(int _id)
        {
            // The id is zero-padded to five digits, so 0 gives crusade_00000 and 12 gives
            // crusade_00012.
            return "Additional/Masters/Crusade/crusade_%d%".Replace("%d%", string.Format("{0:00000}", _id));
        }
    }
}
