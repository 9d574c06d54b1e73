using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Trivia round state and the four answer buttons; a wumpus round asks more questions and needs
/// more right answers than the other round.
/// </summary>
public class TriviaUI : MonoBehaviour {
  //triviaInfo related variables
  private TriviaInfo Info;
  private int playerAnswerIndex;
  private int correctAnswerIndex;
  private int currentQuestion;
  private bool ranOutOfCoins;

  //UI variables
  public Canvas Canvas_Trivia;
  public Button Answer1;
  public Button Answer2;
  public Button Answer3;
  public Button Answer4;
  public Text Question;

  //store and generate quetsions and answers
  private Trivia Trivia = new Trivia();

  /// <summary>
  /// Wumpus: 5 questions, 3 correct needed. Otherwise: 3 questions, 2 correct needed.
  /// </summary>
  public TriviaUI(bool isAWumpus) {
    if(isAWumpus) {
      Info = new TriviaInfo(5, 3);
    } else {
      Info = new TriviaInfo(3, 2);
    }
  }

  /// <summary>
  /// Unity makes the component without arguments: that gives the round that is not a wumpus's.
  /// </summary>
  public TriviaUI() : this(false) {
  }

  void Start() {
    Canvas_Trivia.enabled = false;
    ranOutOfCoins = false;
  }

  /// <summary>
  /// Keeps the last answer pressed; the index is 1-based, one more than getCorrectAnswerIndex, and 0
  /// while none has been pressed.
  /// </summary>
  void Update() {
    if(Input.GetButtonDown("Answer1")) {
      playerAnswerIndex = 1;
    } else if(Input.GetButtonDown("Answer2")) {
      playerAnswerIndex = 2;
    } else if(Input.GetButtonDown("Answer3")) {
      playerAnswerIndex = 3;
    } else if(Input.GetButtonDown("Answer4")) {
      playerAnswerIndex = 4;
    }
  }

  /// <summary>
  /// Expects at least four answers; fewer would throw an index error.
  /// </summary>
  private void changeQA() {
    Question.text = Trivia.getTriviaQuestion();
    string[] temp = Trivia.getTriviaAnswers();

	  Answer1.GetComponentInChildren<Text>().text = temp[0];
    Answer2.GetComponentInChildren<Text>().text = temp[1];
    Answer3.GetComponentInChildren<Text>().text = temp[2];
    Answer4.GetComponentInChildren<Text>().text = temp[3];

    correctAnswerIndex = Trivia.getCorrectAnswerIndex();
  }

  public void loadNewTrivia() {
    Canvas_Trivia.enabled = true;
  }

  public void hideTrivia() {
    Canvas_Trivia.enabled = false;
  }

  /// <summary>
  /// Each question costs one coin, so with 2 coins and 5 questions only 2 are asked and the result
  /// can't reach 3. Zero or negative coins ask nothing and pass only if the needed count is zero.
  /// </summary>
  public bool runTrivia(int numberOfCoins) {
    int answeredCorrect = 0;
    currentQuestion = 1;

    if(numberOfCoins <= 0) {
      ranOutOfCoins = true;
    } else {
      ranOutOfCoins = false;
    }

    // The loop runs in one call, so every question is checked against whatever playerAnswerIndex
    // already holds.
    while(!ranOutOfCoins && currentQuestion <= Info.getTotalQuestions()) {
	    changeQA();
      if(playerAnswerIndex == correctAnswerIndex + 1) {
        answeredCorrect++;
      }
      currentQuestion++;
      numberOfCoins--;

      if(numberOfCoins <= 0) {
        ranOutOfCoins = true;
      }
    }

    if(answeredCorrect >= Info.getNeededCorrect()) {
      return true;
    } 
      return false;
  }
}
