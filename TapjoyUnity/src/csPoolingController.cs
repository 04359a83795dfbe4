using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lends pooled balloons, labels and boxes by tag. Sits on the GameObject named "PlayGameController".
/// </summary>
public class csPoolingController : MonoBehaviour
{
    public enum PoolingTag
    {
        PoolingTag_MakeFoodInfoBase ,
        PoolingTag_WantMatInfoBase ,
        PoolingTag_WantFoodInfoBase ,
        PoolingTag_GetGoldInfoBase ,
        PoolingTag_RewardToStaff ,
        PoolingTag_FoodCountObject ,
        PoolingTag_Lucky_Box_Object ,
    }

    /// <summary>
    /// One prefab a tag, in PoolingTag order.
    /// </summary>
    public List<GameObject> mPrefabContainer = new List<GameObject> ();

    private Dictionary<PoolingTag , List<GameObject>> mPoolContainer = new Dictionary<PoolingTag , List<GameObject>> ();
    private Dictionary<GameObject , PoolingTag> mTagContainer = new Dictionary<GameObject , PoolingTag> ();

    public static csPoolingController GetPoolingController ( )
    {
        GameObject _controller = GameObject.Find("PlayGameController");
        return _controller.GetComponent<csPoolingController>();
    }

    /// <summary>
    /// An inactive object of that tag: one handed back earlier, or a new copy of the tag's prefab.
    /// </summary>
    public GameObject GetPoolingObject ( PoolingTag _tag )
    {
        if ( this.mPoolContainer.ContainsKey(_tag) == false )
            this.mPoolContainer[_tag] = new List<GameObject> ();

        List<GameObject> _pool = this.mPoolContainer[_tag];
        if ( _pool.Count > 0 )
        {
            GameObject _object = _pool[_pool.Count - 1];
            _pool.RemoveAt(_pool.Count - 1);
            return _object;
        }

        GameObject _newObject = GameObject.Instantiate( this.mPrefabContainer[(int)_tag] );
        _newObject.SetActive(false);
        _newObject.transform.parent = this.transform;
        this.mTagContainer[_newObject] = _tag;
        return _newObject;
    }

    public void ObjectRestState ( GameObject _object )
    {
        _object.SetActive(false);
        _object.transform.parent = this.transform;

        List<GameObject> _pool = this.mPoolContainer[this.mTagContainer[_object]];
        if ( _pool.Contains(_object) == false )
            _pool.Add(_object);
    }
}
