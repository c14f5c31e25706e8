/*
 * Enemy behaviour states; the first value, undefined, is the enum's default.
 */
using UnityEngine;

enum EnemyState{ENEMY_STATE_UNDEFINED, ENEMY_STATE_PATROL, ENEMY_STATE_CHASE, ENEMY_STATE_ATTACK, ENEMY_STATE_WISPING};
