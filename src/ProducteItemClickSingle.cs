using System;
using UnityEngine;
using strange.extensions.signal.impl;


// Type is string for Click item Name
public class ProducteItemClickSingle : Signal<string>{}
