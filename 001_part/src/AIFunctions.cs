using UnityEngine;

[System.Serializable]
public class AI_Navigation {
	public Transform target;				// target trasnform to navigate to
	public Transform rotationHelper;
	public float countdown;				// keep track of time and check NM when this is bellow 0
	public float updateEveryXSecs = 1;	// update time. this is used to determin the rate at which we take new readings from the nav mesh
	
	public float defaultUpdateEveryXSecs = 60; // where no target is being navigated to. this is used to keep us updating on nav mesh checks
	public int navLayerMask = 1;			// each scene places us in a new layer mask that only allows us to walk on our nav
	
	public Vector3[] path;				// our path that we are currently following
	public float currentProximity;		// our current distance away from the next path node in our path. this is used to keep memory of where we are in the path
	public float pathProximity = 0.25f;	// the minimum distance we need to be away from the target to be able to be considered reaching that target
	public int pathIndex;					// which path node index we're tracking
	public bool move;					// allow movement or not?
	public NavMeshPath NMPath;				// a temporary storage place for the NavMeshPath. So we can use NMPath.status
	
	public bool hideGizmos;			// hide path gizmos?
	public bool debug;					// are we in debug mode?
	public float addRandomizedMovementValue;// this will be randomized in the range of 2 positive and negative numbers % addRandomizedMovementValue is added to the end nodes position thus creating a potential UNCACHED peice of data
	public float blockPathCreationAfterUseForXSecs; // this is used to stop the same path from being called after being created. used to make sure the path node wasn't just created
}

[System.Serializable]
public class AI_Movement {
	public CharacterController controller; // our character controller with which we move
	public float speed = 0.8f;			// the move speed
	public float turnSpeed = 1;			// the turning speed in the Update function
	
	public float runAnimationMagnitude = 1.1f; // the worldSpaceMoveSpeed magnitude in which must be equal or exceed to use a running animation
	public int lastPointUpdated;			// the last point updated in the path. it's the last point we recieved from the function path. we don't want to always update 0 because this is the closest path node
	
	// this just adds acceleration to the character movement for a more realistic effect
	public bool useAcceleration;
	public float accelerationSpeed = 10;
	public Vector3 currentAcceleratedMovement = Vector3.zero;
}

[System.Serializable]
public class Idle_NavAIState {
	public bool switchToPatrolWhenIdle; // switch to patrol state when idle?
	
	public bool asLongAsDialogHasEnded = true;
}

[System.Serializable]
public class Patrol_NavAIState {
	public bool allowPatrolState = true;	// allow patrolling state?
	public string findWayPointsAtStart;	// which way points to find at start?
	public Transform[] wayPoints;			// our waypoins for this patrol mode
	
	public bool reverseAtEnd;			// reverse back to start of the path when we reach the end point
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	// runtime data   ====================================================================================//
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	public bool reverseFlag;			// are we going in reverse?
	public int currentPoint;				// our current point we're approaching	
	public float distanceToPoint;			// our distance to the current point. we need this to determine when we reach each point
	public float pointProximity = 1.5f;		// the min distance we need to be from the point to consider reaching that point
	
	public float moveSpeed = 0.8f;			// the move speed
	public float turnSpeed = 1;			// the turn speed float
}

[System.Serializable]
public class Chase_NavAIState {
	public Transform target;				// our chase target
	public float updateEveryXSecs = 0.5f;	// as we chase our target we update navigation
	public NAV_AI_STATE whenLosingTargetUseMode = NAV_AI_STATE.INVESTIGATE;// when we lose our target during navigation, what do we do next
	public float moveSpeed = 2.5f;			// the move speed
	public float turnSpeed = 3;			// the turn speed in our Update function
	
	public float currentProximity;	// our current distance away from chase target
	public bool stopWithinProximity;	// stop when we catch up with we reach our target within bounds?
	public float overrideStopProximityDistance;// proximity distance. if this is enabled we bypass the navmesh distance and use this distance for stopping
	
	public float useCloseChaseAtProximity = 5;	// when we're within this proximity from our chase target, allow more streamlined navigation
	public bool neverUseCloseChaseRoutine;// even if close to chase bounds do not use close chase method of movement
	public bool useCloseChase;			// based on proximity use close chase, otherwise use path finding navigation system
}

[System.Serializable]
public class Investigate_NavAIState {
	// we don't keep track of a specific target since our investigation happens on NMHit.position thus making helper or lastTarget required instead
	public Transform helper;				// our helper will always adopt lastTarget position no matter if lastTarget is sticky or not
	public Transform lastTarget;			// our lastTarget object to investigate
	public bool setup;					// have we setup our investigation for the current object
	
	public float currentProximity;	// our current distance away from the object we're investigating
	public float proximity = 0.75f;			// the proximity distance between our npc and the object we're investigating
	public float timeOut = 8;				// be waiting at our target for how long until disregarding the target
	public float timeOutCounter;			// our timeout counter
	public float moveSpeed = 1.5f;			// the move speed
	public float turnSpeed = 1;			// the turn speed
	
	public NavMeshHit navMeshHit;			// keep track of navmesh hit
	public float waitCounter;				// how long we've waited at our target navmesh hit position
	public NAV_AI_STATE onEndUseMode = NAV_AI_STATE.IDLE;	// when investigation is over what is our next state?
}

[System.Serializable]
public class Avoidance_NavAIState {
	public Transform helper;
	public bool setup;					// have we setup our avoidance for the current object
	
	public float currentProximity;	// our current distance away from the object
	public float proximity = 1;			// the proximity distance between our npc and the object
	public float timeOut = 5;				// be waiting at our target for how long until disregarding the target
	public float timeOutCounter;			// our timeout counter
	
	public NavMeshHit navMeshHit;			// keep track of navmesh hit
}
