// PlayerState is the same enum as Sytatro.States: one ball, one set of states.
global using PlayerState = Sytatro.States;
