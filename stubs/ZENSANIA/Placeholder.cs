namespace ZENSANIA { }
