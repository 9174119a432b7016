using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Zalmera{
	/// <summary>
	/// Parental gate: a sum of at most 9, with the answer and two wrong ones placed on shuffled
	/// buttons.
	/// </summary>
	public class UIMathBoard : UIPopup {
		
		public Text txtQuestion;
		public UITextButton[] txtBtnAnswers;
		public Text txtTryAgain;

		public UIMathBoard(){

		}

		void Start () {
			for(int i = 0; i < txtBtnAnswers.Length; i++){
				txtBtnAnswers[i].OnClickThis += HandleClick;
			}
		}

		public void Reset(){
			Hide();
		}
		
		public void Show(){
			base.Show();
			Equation();
			txtTryAgain.enabled = false;
		}

		private void HandleClick(UIClickable button){
			UITextButton btn = button.gameObject.GetComponent<UITextButton>();
			if(btn.uniqueID.Contains("answer")){
				if(btn.isCorrect == true){
					// On the MAP scene, a correct answer only closes the gate.
					if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MAP"){
						Debug.Log("PARENTAL FROM MAP");
						OpenAppStoreFromMap();
					}else{
						OpenAppStore();
					}
				}else{
					// A wrong answer brings a new question.
					txtTryAgain.enabled = true;
					Equation();
				}
			}

		}

		private void Equation(){
			
			 
		    // Draws without repeats, so otherNumber never equals firstNumber. Every first value
		    // 1..8 has a distinct partner that keeps the sum ≤ 9, so the loop ends. Sums range
		    // from 3 to 9.
		    Randomizer random = new Randomizer(1, 8); //Random number between 1 and 8
		    int firstNumber = random.getRandom(); // The first number in the equation, which is a random number
		 	int otherNumber = 10; //The other number in the equation, which is initially 10
		    int sum = 10; //The sum of the first number plus the other number, which is initially 10
			
		    // This loop will run if the sum of the first number plus the other number is greater than 9.
		    // We find another random number until the sum is less than or equal to 9.
		    while (sum > 9) 
		    {
		        otherNumber = random.getRandom(); //Select another random number, and assign it to the other number variable.
		        sum = firstNumber + otherNumber; //Calculate the sum again.
		    }
			
		 
		   	int incorrectAnswer1;
			int incorrectAnswer2;
			incorrectAnswer1 = incorrectAnswer2 = sum;
			
		    //Choose two incorrect answers
			random = new Randomizer(1,8);
		    // A fresh Randomizer keeps the two wrong answers distinct, in 1..8 and different from
		    // the sum.
		    while (incorrectAnswer1 == sum) //If the first incorrect answer is equal to the sum, then set that answer to a new random number
		    {
		        incorrectAnswer1 = random.getRandom();
		    }
		 
		    while (incorrectAnswer2 == sum || incorrectAnswer2 == incorrectAnswer1) //If the second incorrect answer is equal to the sum or the first incorrect answer, then set it to a new incorrect answer.
		    {
		        incorrectAnswer2 = random.getRandom();
		    }
		  
		    // Create an array with the different possible answers.
		    int[] answers = {sum, incorrectAnswer1, incorrectAnswer2};
			
		    random.reset();
			// Drawing 0..2 without repeats gives each of three buttons exactly one answer, so at
			// least three buttons are needed.
			random = new Randomizer(0,2);
		    //Here in this loop, we will be assigning random answers to the buttons on a touch device so that the locations
		    //of all of the buttons are different each time we call the function.
		    for (int i = 0; i < 3; i++) //Loop three times
		    {
				int randomSpot = random.getRandom();
		      	
				// Index 0 holds the sum.
				if(i == 0){
					txtBtnAnswers[randomSpot].txt.text = "" + answers[i];
					txtBtnAnswers[randomSpot].isCorrect = true;
				}else{
					txtBtnAnswers[randomSpot].txt.text = "" + answers[i];
					txtBtnAnswers[randomSpot].isCorrect = false;
				}
		    }

		    txtQuestion.text = "" +  firstNumber + "+" +  otherNumber + " = ?";
  
		}

		private void OpenAppStore(){
			if (UICanvasMainScene.Instance.SelectedItem != null)
			{
				UICanvasMainScene.Instance.SelectedItem.OpenStoreLink();
			}
			UICanvasMainScene.Instance.HideScreen(UIScreen.Type.ParentalControl);
			
		}
		private void OpenAppStoreFromMap(){
			UICanvasMainScene.Instance.HideScreen(UIScreen.Type.ParentalControl);
			
		}

	}
}
