/*
 * Sends Slow to the object named ScoreGUI when this object collides with BeamCollision or anything
 * on layer 14.
 */
using System;
using UnityEngine;

[Serializable]
public class SlowBonus : MonoBehaviour
{

 public SlowBonus()
 {
 }

 public void Start()
 {
 }

 public void OnCollisionEnter(Collision Col)
 {
  if (Col.gameObject.name == "BeamCollision" || Col.gameObject.layer==14)
  {
   GameObject.Find("ScoreGUI").SendMessage("Slow");
  }
 }

 public void Update()
 {
 }

 public void Main()
 {
 }
}
