/*
 * Moves a mob right along its row each frame and switches it to attacking when it reaches a stop
 * point. Update returns while paused, takes the current speed from Mob, clears takingDmg once the
 * hit clip gives way, and runs any pushback before the normal movement. When CanMove allows it,
 * the mob walks until x reaches StopColumn for its y. It then snaps to that point, enables
 * MobAttack and attacks the tower. CanMove checks nearby colliders: it stops behind a blocking mob
 * and turns barrier attacks on or off through RandomAtk. Clip names are the animationNaming prefix
 * plus a suffix, and they are played through AnimationTimer.
 */
using UnityEngine;
using System.Collections;

public class MobMovement : MonoBehaviour {
	#region Animations
	private const string ATK_ANIMATION	= "@Attack"; 
	private const string WALK_ANIMATION = "@Walk";
	private const string HIT_ANIMATION	= "@Hit";
	private const string IDLE_ANIMATION	= "@Idle";
	#endregion
	#region Variables
    public float speed;
	private int range;
	private AnimationTimer animationTimer;
	private bool inRange;
	public bool inIdle;
	public bool takingDmg;
    private Mob mob;
    private string mobClass;
    private bool randAtk;
    private bool mobPaused;
	private string animationNaming;
	private bool atkingTower;
	private bool back;
	public float maxPushDistance = 5f;
	private float pushDistanceLeft = 5f;
	public bool isPushing = false;
	#endregion

    void Start () {
        GameObject monster = gameObject;
        mob = (Mob)monster.GetComponent("Mob");
	   animationTimer = (AnimationTimer)monster.GetComponent("AnimationTimer");
        mobClass = mob.mobClass;
		// Every clip name is built from this prefix, for example prefix + "@Walk".
		animationNaming = MasterConstList.AnimationNaming.GetAnimationName(mobClass, mob.mobName);
        speed = mob.MovementSpeed;
        range = mob.Range;
        inRange = false;
        inIdle = false;
        takingDmg = false;
        randAtk = false;
        mobPaused = false;
        atkingTower = false;
    }
    void Update () {
        if (mobPaused){return;}

        // Read every frame so speed changes made on Mob take effect at once.
        speed = mob.MovementSpeed;

        Transform myTransform = transform;
        if (takingDmg) {
            {
                // takingDmg stays set while the hit clip plays. Once StartTimer's queued clip
                // takes over, movement resumes.
                if (IsPlaying("Walk") || IsPlaying("Attack") || IsPlaying("Idle")) {
                    takingDmg = false;
                }
            }
        }
	   
	   // Pushback moves the mob left at 5 units/s, stops it at x = -11.5, and skips all other
	   // movement until pushDistanceLeft is used up. The first push covers 5 units; later pushes
	   // cover maxPushDistance.
	   if (isPushing) {
		  float pushSpeed = 5f;
		  myTransform.Translate(Vector3.left * pushSpeed * Time.deltaTime);
		  pushDistanceLeft -= pushSpeed * Time.deltaTime;
		  if (myTransform.position.x < -11.5f) {
			 myTransform.position = new Vector3(-11.5f, myTransform.position.y, myTransform.position.z);
		  }
		  if (pushDistanceLeft <= 0) {
			 isPushing = false;
			 pushDistanceLeft = maxPushDistance;
		  } else {
			 return;
		  }
	   }
        
        //Fixes the 'spinning monster' glitch.
        if (!takingDmg && CanMove()) {
            MobAttack attackControl = (MobAttack)gameObject.GetComponent("MobAttack");
            if (randAtk) {
			    SetAnimation("Attack");
            } else if (myTransform.position.x < StopColumn(myTransform.position.y)) {
                // A speed of zero or less makes the mob idle in place instead of walking.
                if (speed > 0) {
				    // While back is set, depth is held at 2 on every step.
				    if (back) {
					    Vector3 pos = myTransform.position;
					    pos.z = 2;
					    myTransform.position = pos;
				    }
				    float moveDist = speed * Time.deltaTime;
				    myTransform.Translate(Vector3.right * moveDist);
				    if (!inRange) {
					    SetAnimation("Walk");
				    }
                } else {
				    SetAnimation("Idle");
                }
            } else if (!inRange) {
			    // Snapping to the exact column keeps the last frame's step from carrying the mob
			    // past its stop point.
			    myTransform.position = new Vector3(StopColumn(myTransform.position.y), myTransform.position.y, myTransform.position.z);
                atkingTower = true;
                attackControl.enabled = true;
                inRange = true;
			    SetAnimation("Attack");
            } else if (IsPlaying("Idle") && attackControl.enabled) {
			    SetAnimation("Attack");
			    atkingTower = true;
            }
        }
    }
    /// <summary>
    /// Accepts the capitalized or lower-case key; any other key returns false.
    /// </summary>
    private bool IsPlaying(string anim) {
	   string animationName = animationNaming;
	   switch (anim) {
	   case "Idle":
	   case "idle":
		  animationName += IDLE_ANIMATION;
		  return this.animation.IsPlaying(animationName);
	   
	   case "Walk":
	   case "walk":
		  animationName += WALK_ANIMATION;
		  return this.animation.IsPlaying(animationName);
	   
	   case "Attack":
	   case "attack":
		  animationName += ATK_ANIMATION;
		  return this.animation.IsPlaying(animationName);
	   
	   case "Hit":
	   case "hit":
		  animationName += HIT_ANIMATION;
		  return this.animation.IsPlaying(animationName);
	   
	   default:
		  return false;
	   }
    }
	
	/// <summary>
	/// Each clip starts only if it is not already playing, so calling this every frame does not
	/// restart it. Attack goes through PlayAttackSound to start the sound cycle, and Hit goes
	/// through StartTimer so a clip is queued after it.
	/// </summary>
	private void SetAnimation (string anim) {
	   string animationName;
		switch (anim) {
		case "Idle":
		case "idle":
			animationName = animationNaming + IDLE_ANIMATION;
			if (!this.animation.IsPlaying(animationName)) {
				animationTimer.PlayLoopAnimation(animationName);
			}
			break;
		case "Walk":
		case "walk":
			animationName = animationNaming + WALK_ANIMATION;
			if (!this.animation.IsPlaying(animationName)) {
				animationTimer.PlayLoopAnimation(animationName);
			}
			break;
		case "Attack":
		case "attack":
			animationName = animationNaming + ATK_ANIMATION;
			if (!this.animation.IsPlaying(animationName)) {
				animationTimer.PlayAttackSound(animationName);
			}
			break;
		case "Hit":
		case "hit":
			animationName = animationNaming + HIT_ANIMATION;
			if (!this.animation.IsPlaying(animationName)) {
				// animation.clip is the component's default clip, which is queued to follow the
				// hit.
				animationTimer.StartTimer(animationName, this.animation.clip.name);
			}
			break;
		   default:
			  break;
		}
	   
    }
	/// <summary>
	/// Turning this off keeps MobAttack enabled while the mob is attacking the tower, so a lost
	/// barrier does not cancel a tower attack.
	/// </summary>
	public void RandomAtk(bool atking, GameObject barrier) {
		randAtk = atking;
		MobAttack attackControl = (MobAttack)gameObject.GetComponent("MobAttack");
		attackControl.atBarrier = atking;
		if (atking) {
			attackControl.barrierTarget = barrier;
			attackControl.enabled = true;
		} else if(!atkingTower) {
			attackControl.barrierTarget = null;
			attackControl.enabled = false;
		}
    }
    
    /// <summary>
    /// Plays the hit clip, then queues attack or walk if either was playing, and idle otherwise.
    /// </summary>
    public void TakeDamage() {
		    string atkAnim =  animationNaming + ATK_ANIMATION;
		    string hitAnim =  animationNaming + HIT_ANIMATION;
		    string walkAnim = animationNaming + WALK_ANIMATION;
		    string idleAnim = animationNaming + IDLE_ANIMATION;
		    takingDmg = true;
		    if (animation.IsPlaying(atkAnim)) {
				animationTimer.StartTimer(hitAnim, atkAnim);
		    } else if (animation.IsPlaying(walkAnim)) {
				animationTimer.StartTimer(hitAnim, walkAnim);
		    } else {
				animationTimer.StartTimer(hitAnim, idleAnim);
		    }
    }
    /// <summary>
    /// Depth 2 marks the back position and 5 the normal one. Entering the back position also starts
    /// a 5-second timer that restores depth 5.
    /// </summary>
    public void SetBack(bool isBack) {
		Transform monster = this.transform;
		back = isBack;
		Vector3 pos = monster.position;
		if (isBack) {
            pos.z = 2;
            StartCoroutine(InCaseBossDiedTimer());
		} else {
			pos.z = 5;
		}
		monster.position = pos;
    }
    /// <summary>
    /// After 5 seconds forces depth 5 back and ends the back state, even if SetBack(false) never
    /// comes.
    /// </summary>
    IEnumerator InCaseBossDiedTimer() {
        Transform monster = this.transform;
        yield return new WaitForSeconds(5);
        if (monster.position.z != 5) {
            Vector3 temp = monster.position;
            temp.z = 5;
            monster.position = temp;
            back = false;
        }
    }
    /// <summary>
    /// Checks colliders within 0.7 units, and the first Boss or Barrier found returns true at once.
    /// A mob blocks only if its y is exactly equal, its x is larger, its Range matches, and it is
    /// idle or attacking. For example, a Range 1 mob stops behind an idle Range 1 mob in the same
    /// row.
    /// </summary>
    private bool CanMove() {
		Transform selfTransform = transform;

		Collider[] hitColliders = Physics.OverlapSphere(selfTransform.position, 0.7f);
		foreach (Collider target in hitColliders) {
			GameObject other = target.gameObject;
			Vector3 otherPosition = target.transform.position;
			if (gameObject != other) {
				if (other.tag == "Boss") {
					return true;
				}else if (other.tag == "Mob") {
					if (otherPosition.y == selfTransform.position.y) {
						if (otherPosition.x > selfTransform.position.x) {
							Mob otherMob = (Mob)other.GetComponent("Mob");
							if (otherMob.Range == mob.Range) {
								MobAttack otherAttack = (MobAttack)other.GetComponent("MobAttack");
								MobMovement otherMovement = (MobMovement)other.GetComponent("MobMovement");
								if (otherMovement.inIdle || otherAttack.enabled) {
									inIdle = true;
									SetAnimation("Idle");
									return false;
								}
							}
						}
					}
				}else if (other.tag == "Barrier") {
					RandomAtk(true, other);
					return true;
				}
			} else if (!atkingTower) {
				// Reaching its own collider clears the barrier attack unless the tower is being
				// attacked. A barrier that comes later in the list turns it back on.
				RandomAtk(false, null);
			}
		}
		inIdle = false;
	   return true; //No Mob in front
    }
    /// <summary>
    /// Each band of y picks a base column, and range is added to it. Example: y = -3 falls in the
    /// -2.5 band, giving 2.5, and with range 1 the result is 3.5.
    /// </summary>
    private float StopColumn(float Y) {
	   float column = 0;
	   if (Y <= -4.5) {
		  column = 3f;
	   } else if (Y <= -2.5) {
		  column = 2.5f;
	   } else if (Y <= -0.5) {
		  column = 1.5f;
	   } else if (Y <= 1.5) {
		  column = 0.5f;
	   } else if (Y <= 3.5) {
		  column = -0.5f;
	   } else {
		  column = -1.5f;
	   }
	   
	   column += range;
	   return column;
    }
    public void PauseMob(bool isPaused) {
	   mobPaused = isPaused;
    }

    /// <summary>
    /// Cancels a tower attack and returns to walking, so after the push the mob walks back and
    /// re-enters range.
    /// </summary>
    public void PushMob() {
	   MobAttack attackControl = (MobAttack)gameObject.GetComponent("MobAttack");
	   if (attackControl.enabled) {
		  attackControl.enabled = false;
		  atkingTower = false;
		  inRange = false;
		  SetAnimation("Walk");
	   }
	   isPushing = true;
    }
}
