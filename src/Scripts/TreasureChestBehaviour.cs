/*
 * Makes a chest that opens when a plain key object enters its trigger, spilling loot and smoke and
 * removing both itself and the key. Start converts a level-scaled coin count into jewels.
 * OnTriggerEnter counts the opening in Global.chestsOpened before calling destroy, so the count
 * checked for key parts already includes this chest.
 */
using UnityEngine;

public class TreasureChestBehaviour : MonoBehaviour {
  public GameObject coin;
  public GameObject jewl, jewl2, jewl3;
  public int numberOfJewls, numberOfJewls2, numberOfJewls3, numberOfCoins = 10;
  private bool hit = false;
  public GameObject smokePuff;
  public GameObject keyPart1;
  public GameObject keyPart2;
  public GameObject keyPart3;
  public AudioClip openSFX;

	// Use this for initialization
	void Start () {
    // Starting from zero jewel counts, LEVEL 20 gives 130 coins. That becomes two jewl3 (130→90),
    // four jewl2 (90→50) and six jewl (50→20), leaving 20 coins.
    numberOfCoins += Global.LEVEL*6;
    while(numberOfCoins > 100){
      numberOfJewls3 ++;
      numberOfCoins -= 20;
    }
    while(numberOfCoins > 50){
      numberOfJewls2 ++;
      numberOfCoins -= 10;
    }
    while(numberOfCoins > 20){
      numberOfJewls ++;
      numberOfCoins -= 5;
    }

	}

  void destroy(Collider col){
    SoundManager.play(openSFX, 0.4f);
    // The second, fourth and sixth chests opened each also drop one key part.
    if(Global.chestsOpened == 2)
      Instantiate(keyPart1, transform.position, Quaternion.identity);
    if(Global.chestsOpened == 4)
      Instantiate(keyPart2, transform.position, Quaternion.identity);
    if(Global.chestsOpened == 6)
      Instantiate(keyPart3, transform.position, Quaternion.identity);

    // Eight puffs at 45° steps cover a full circle.
    for(int i = 0; i < 8; i++){
      GameObject s = Instantiate(smokePuff, transform.position, Quaternion.identity) as GameObject;
      s.GetComponent<SmokeEffect>().dir = i * 45f;
      s.GetComponent<SmokeEffect>().scale = 0.8f;
    }
    Debug.Log(numberOfJewls);
    for(int i = 0; i < numberOfCoins; i++){
      // Each piece aims along the key's up direction with a random roll of up to 90° either way,
      // so the loot fans out around that direction.
      GameObject c_ = Instantiate(coin, transform.position, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-90,90))) * Quaternion.LookRotation(col.transform.up)) as GameObject;
      c_.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f, 0.9f);
    }
    for(int i = 0; i < numberOfJewls; i++){
      GameObject c_ = Instantiate(jewl, transform.position, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-90,90))) * Quaternion.LookRotation(col.transform.up)) as GameObject;
      c_.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f, 0.9f);
    }
    for(int i = 0; i < numberOfJewls2; i++){
      GameObject c_ = Instantiate(jewl2, transform.position, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-90,90))) * Quaternion.LookRotation(col.transform.up)) as GameObject;
      c_.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f, 0.9f);
    }
    for(int i = 0; i < numberOfJewls3; i++){
      GameObject c_ = Instantiate(jewl3, transform.position, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-90,90))) * Quaternion.LookRotation(col.transform.up)) as GameObject;
      c_.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f, 0.9f);
    }
    Destroy(gameObject);
  }
  
  void OnTriggerEnter(Collider col){
    // Key parts and names containing "Special" are excluded. The hit flag keeps two overlapping
    // keys from opening the chest twice before Destroy takes effect.
    if(col.gameObject.name.StartsWith("Key") && !col.gameObject.name.Contains("Special") && !col.gameObject.name.Contains("Part")){ 
      if(hit == false){
        Global.chestsOpened += 1;
        destroy(col);
        Destroy(col.gameObject);
      }
      hit = true;
    }

  }
	void Update () {
  }
}
