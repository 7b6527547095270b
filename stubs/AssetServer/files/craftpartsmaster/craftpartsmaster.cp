{
 "assets": {
  "CraftPartsMaster": {
   "$type": "jp.co.lanvivia.qcraft.CraftPartsMaster",
   "categories": [
    {
     "partsInformations": [
      {
       "uuid": "1",
       "parts": {
        "version": "1",
        "fileType": "AssetBundle",
        "assetName": "Block",
        "assetPath": "craftparts/block.parts",
        "assetLocation": "Downloaded",
        "assetType": "CraftParts",
        "crc32": 2885179568,
        "asArrayAssets": false,
        "enabledLoadAsync": true
       }
      },
      {
       "uuid": "12",
       "parts": {
        "version": "1",
        "fileType": "AssetBundle",
        "assetName": "Ball",
        "assetPath": "craftparts/ball.parts",
        "assetLocation": "Downloaded",
        "assetType": "CraftParts",
        "crc32": 417330286,
        "asArrayAssets": false,
        "enabledLoadAsync": true
       }
      },
      {
       "uuid": "239",
       "parts": {
        "version": "1",
        "fileType": "AssetBundle",
        "assetName": "ClearRange",
        "assetPath": "craftparts/clearrange.parts",
        "assetLocation": "Downloaded",
        "assetType": "CraftParts",
        "crc32": 166410306,
        "asArrayAssets": false,
        "enabledLoadAsync": true
       }
      },
      {
       "uuid": "240",
       "parts": {
        "version": "1",
        "fileType": "AssetBundle",
        "assetName": "NotDraw",
        "assetPath": "craftparts/notdraw.parts",
        "assetLocation": "Downloaded",
        "assetType": "CraftParts",
        "crc32": 2911283184,
        "asArrayAssets": false,
        "enabledLoadAsync": true
       }
      }
     ]
    }
   ]
  }
 }
}
