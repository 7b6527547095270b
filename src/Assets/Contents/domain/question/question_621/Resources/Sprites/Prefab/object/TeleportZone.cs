/*
 * Moves registered objects between linked trigger zones. An object entering a zone whose tag or
 * name is in the shared static list is sent to a random linked zone with its velocity zeroed. The
 * destination records the arriving instance ID in receiveId and ignores that object until it
 * leaves, so it is not sent straight back. A DRAW_ROOT object is handled per child collider: all
 * its children shift together so the touching child lands on the destination.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeleportZone : MonoBehaviour
{
    public Vector2 position;

    /// <summary>
    /// Static, so every zone shares one list, and this class never clears it. Duplicates do no harm
    /// because only IndexOf reads it.
    /// </summary>
    private static List<string> teleportObjects;
    public static List<string> TeleportObjects
    {
        get
        {
            if (teleportObjects == null)
            {
                teleportObjects = new List<string>();
            }
            return teleportObjects;
        }

    }

    private List<TeleportZone> targets;
    private List<int> receiveId;
    private bool isInit;

    public static void RegisterTeleportObjectTagOrName(string pTagOrName)
    {
        TeleportObjects.Add(pTagOrName);
    }
    public static void RegisterTeleportObjectTagOrName(string[] pTagOrNames)
    {
        for (int i = 0; i < pTagOrNames.Length; i++)
        {
            RegisterTeleportObjectTagOrName(pTagOrNames[i]);
        }
    }
    /// <summary>
    /// Links are one-way unless pIsInteractive is true. Both zones must have run OnEnable first,
    /// which creates targets.
    /// </summary>
    public static void CreateRelation(TeleportZone pT0, TeleportZone pT1, bool pIsInteractive)
    {
        pT0.targets.Add(pT1);
        if (pIsInteractive)
        {
            pT1.targets.Add(pT0);
        }
    }
    public static void CreateRelation(TeleportZone pT0, TeleportZone pT1)
    {
        CreateRelation(pT0, pT1, false);
    }

    public void Reset()
    {
        receiveId.Clear();
    }

    void OnEnable()
    {
        if (!isInit)
        {
            isInit = true;
            targets = new List<TeleportZone>();
            receiveId = new List<int>();
            position = gameObject.transform.position;
        }
    }
    void OnTriggerEnter2D(Collider2D pCollider)
    {
        GameObject _obj = getGameObjectWidthRigidBody(pCollider.gameObject);
        Rigidbody2D _phsics = _obj.GetComponent<Rigidbody2D>();
        bool _isFlag = IsValidObject(_obj);
        int _id = _obj.GetInstanceID();
        Transform _trans = _obj.transform;
        bool _isMove = false;
        // If any child of the body is already recorded, this collider belongs to an object that
        // just arrived. Its ID is recorded too, so it is not sent back.
        for (int i = 0; i < _trans.childCount; i++)
        {
            if (receiveId.IndexOf(_trans.GetChild(i).gameObject.GetInstanceID()) > -1)
            {
                _isMove = true;
                break;
            }
        }

        int _childId = pCollider.gameObject.GetInstanceID();
        if (_isMove && receiveId.IndexOf(_childId) == -1)
        {
            receiveId.Add(_childId);
        }
        
        if (_isFlag)
        {
            
                
            // The int overload excludes the upper bound, so any linked zone can be picked. A zone
            // needs at least one link before a valid object enters it.
            int _rand = Random.Range(0, targets.Count);
            TeleportZone _zone = targets[_rand];
            if (_obj.name.Equals("DRAW_ROOT"))
            {
                _zone.receiveId.Add(pCollider.gameObject.GetInstanceID());
                
                
                // For example, a zone at (5,0) and a touching child at (-3,1) give an offset of
                // (8,-1), so a sibling at (-2,2) moves to (6,1).
                float _spaceX = _zone.transform.position.x - pCollider.gameObject.transform.position.x;
                float _spaceY = _zone.transform.position.y - pCollider.gameObject.transform.position.y;
                for (int i = 0; i < _obj.transform.childCount; i++)
                {
                    Transform _current = _obj.transform.GetChild(i);
                    Vector3 _position = _current.position;
                    _position.x += _spaceX;
                    _position.y += _spaceY;
                    _current.position = _position;
                }
            }
            else
            {
                _zone.receiveId.Add(_id);
                _obj.transform.position = _zone.transform.position;
            }
            _phsics.velocity = Vector2.zero;
        }

    }

    void OnTriggerExit2D(Collider2D pCollider)
    {

        GameObject _obj = getGameObjectWidthRigidBody(pCollider.gameObject);
        int _id = _obj.GetInstanceID();
        // The ID removed must match the one the destination recorded: the touching child for
        // DRAW_ROOT, the rigidbody owner otherwise.
        if (_obj.name.Equals("DRAW_ROOT"))
        {
            _id = pCollider.gameObject.GetInstanceID();
        }
        if (receiveId.IndexOf(_id) > -1)
        {
            receiveId.Remove(_id);
        }
    }

    private bool IsValidObject(GameObject pObject)
    {
        bool _isReceive = receiveId.IndexOf(pObject.GetInstanceID()) == -1;
        bool _isTagContains = TeleportObjects.IndexOf(pObject.tag) > -1;
        bool _isObjectnameContains = TeleportObjects.IndexOf(pObject.name) > -1;
        if (pObject.name.Equals("DRAW_ROOT"))
        {
            for (int i = 0; i < pObject.transform.childCount; i++)
            {
                int _id = pObject.transform.GetChild(i).gameObject.GetInstanceID();
                if (receiveId.IndexOf(_id) > -1)
                {
                    _isReceive = false;
                    break;
                }
            }
        }
        // Valid means not yet received here and registered either by name or by tag.
        return _isReceive && (_isObjectnameContains ? true : _isTagContains);
    }

    private GameObject getGameObjectWidthRigidBody(GameObject pObject)
    {
        Rigidbody2D _result = pObject.GetComponent<Rigidbody2D>();
        if (_result != null)
        {
           
            return pObject;
        }
        
        // Climbs parents until one has a Rigidbody2D, so the collider or one of its ancestors must
        // have one.
        return getGameObjectWidthRigidBody(pObject.transform.parent.gameObject);
    }
}
