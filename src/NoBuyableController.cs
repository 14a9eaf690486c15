/*
 * Shows the child "Image" object while the user cannot afford checkCost gold. It rechecks
 * immediately when checkCost is set and then every few frames in Update. Awake must run before
 * checkCost is set, because the setter uses ImageGO.
 */
using System;
using UnityEngine;

public class NoBuyableController : MonoBehaviour
{
  private GameObject ImageGO = (GameObject) null;
  private int _checkCost = 0;
  private int checkWaitCount = 0;
  public int checkCost
  {
    get
    {
      return this._checkCost;
    }
    set
    {
      this._checkCost = value;
      this.ImageGO.SetActive(!UserData.IsGoldBuyable(this._checkCost));
      return;
    }
  }
  public NoBuyableController()
    : base()
  {
  }
  public void Awake()
  {
    this.ImageGO = this.transform.Find("Image").gameObject;
    return;
  }
  public void Update()
  {
    // A cost of 0 stops the periodic rechecks.
    if (this._checkCost == 0)
    {
      return;
    }
    this.checkWaitCount--;
    if (this.checkWaitCount > 0)
    {
      return;
    }
    // The integer Random.Range excludes its upper bound, so the next check comes after 3 or 4
    // frames.
    this.checkWaitCount = UnityEngine.Random.Range(3, 5);
    this.ImageGO.SetActive(!UserData.IsGoldBuyable(this._checkCost));
    return;
  }
}
