namespace ZENSANIA.BPM { }
