/*
 * Models an "attacked" server notification whose data is a string-keyed dictionary; the
 * constructor reads an optional enemy user from it, and read-only properties fetch the scenario,
 * owner, enemy and replay ids on demand. GetBattleResult builds the replay lazily under a hidden
 * parent GameObject and caches the result, and Destroy tears both down, so it should be called
 * once the replay is no longer needed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseAttackedNotification : ServerNotification {

    public const string NOTIF_TYPE = "attacked";

    protected GameObject _parentGO;
    protected BattleResult _cachedResult;

    public UserData enemyUser;

    public BaseAttackedNotification(object obj) : base() {
        type = BaseAttackedNotification.NOTIF_TYPE;
        data = obj;

        // "enemy_user" is optional; when it is absent enemyUser stays null.
        if(dataDictionary.ContainsKey("enemy_user")) {
            Dictionary<string, object> userData = (Dictionary<string, object>)dataDictionary["enemy_user"];
            enemyUser = UserDataFactory.FromDictionary(userData);
        }

    }

    /// <summary>
    /// Each accessor casts data again on every read, and the string properties throw
    /// KeyNotFoundException if their key is missing.
    /// </summary>
    public Dictionary<string, object> dataDictionary { get { return (Dictionary<string, object>)data; } }
    public string scenarioName { get { return dataDictionary["scenarioName"].ToString(); } }
    public string ownerId { get { return dataDictionary["ownerId"].ToString(); } }
    public string enemyId { get { return dataDictionary["enemyId"].ToString(); } }
    public string replayId { get { return dataDictionary["replayId"].ToString(); } }

    /// <summary>
    /// The first call creates a new parent and builds the replay under it; once a non-null result
    /// is cached, later calls return it without building again, until Destroy clears the cache.
    /// </summary>
    public BattleResult GetBattleResult() {
        if(_cachedResult != null) {
            return _cachedResult;
        }

        // prepare a GameObject to parent the replay's objects
        _parentGO = new GameObject();
        Transform parent = _parentGO.transform;

        // initially hide the replay objects
        // this allows us to create them while
        // they don't take up any screen space
        parent.localScale = Vector3.zero;
        Rendering.Hide(parent);

        // parse into BattleResult object
        BattleResult result = null;
        if(data is Dictionary<string, object>) {
            result = BattleResultFactory.FromServerData(dataDictionary, parent);
        }
        _cachedResult = result;

        // return battle data / replay objects
        return result;
    }
    
    /// <summary>
    /// Destroying the parent also destroys every replay object parented under it, and clearing the
    /// cache makes the next GetBattleResult build fresh objects.
    /// </summary>
    public void Destroy() {
        if(_parentGO != null) {
            GameObject.Destroy(_parentGO);
            _parentGO = null;
        }
        _cachedResult = null;
    }

}
