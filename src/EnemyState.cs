// EnemyState is the same enum as EnemyDotCommon.State, under a second name.
global using EnemyState = EnemyDotCommon.State;
