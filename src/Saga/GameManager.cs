/*
 * Keeps game-wide state behind a lazily made GameManager singleton: the user's character
 * dictionary and the master data. The shop master loads its asset from Resources on first access
 * and looks medals up by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Saga
{
    /// <summary>The user's data and the masters, kept for the whole game.</summary>
    public class GameManager
    {
        private static GameManager instance;
        public CharactersHolder charactersHolder = new CharactersHolder();
        public MasterManager master = new MasterManager();

        public static GameManager Instance
        {
            // Made on first access; the same instance then lives until the process ends.
            get { return instance ?? (instance = new GameManager()); }
        }
    }

    public class CharactersHolder
    {
        private Dictionary<int, Character> characters = new Dictionary<int, Character>();

        /// <summary>The user's characters by id.</summary>
        public Dictionary<int, Character> Gets()
        {
            // Returns the live dictionary, not a copy, so callers such as the login reply clear
            // and refill it in place.
            return characters;
        }
    }

    public class MasterManager
    {
        public ShopMaster ShopMaster = new ShopMaster();
    }

    public class ShopMaster
    {
        private ShopMasterData data;

        /// <summary>Loaded from the asset Masters/ShopMaster on first use.</summary>
        public ShopMasterData Data
        {
            // If the asset is missing, Load gives null, nothing is cached, and the next access
            // tries to load it again.
            get { return data ?? (data = Resources.Load<ShopMasterData>("Masters/ShopMaster")); }
        }
    }

    public class ShopMasterData : ScriptableObject
    {
        public List<MedalData> medals;

        public MedalData GetMedalDataByName(string _name)
        {
            // Gives the first medal whose name matches, or null when none does.
            return medals.Find(medal => medal.name == _name);
        }
    }

    public class MedalData
    {
        public string name;
        public int medalId;
    }
}
