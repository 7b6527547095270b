{
 "assets": {
  "CraftPartsMaster": {
   "$type": "jp.co.lanvivia.qcraft.CraftPartsMaster",
   "categories": []
  }
 }
}
