/*
 * Shows a parents' question with a digit keypad and slides the panel in and out. Typed digits
 * build an answer, which is compared once it has at least two characters. A match calls the unlock
 * delegate; a mismatch, the back buttons or Escape call the locked delegate, and each of these
 * closes the dialog. InitLock must run after Start, which finds the text fields.
 */
using UnityEngine.UI;
using UnityEngine;

public class KidLock : MonoBehaviour
{

	public static KidLock _Instance;
	public string[] m_Questions;
	public string[] m_Answers;
	private int m_QuestionID;
	private string m_CurrentAnswer;
	private Text m_QuestionText;
	private Text m_AnswerText;

	public UnlockDelegate m_DelegateUnlock;
	public UnlockDelegate m_DelegateLocked;
	public bool m_Opened;

	void Start(){

		_Instance = this;

		for(int i  = 1;i<=9;i++){
			var temp = transform.Find("Panel/"+i);
			// Buttons are named 1 to 9, so the button's name is the digit appended.
			temp.GetComponent<Button>().onClick.AddListener(delegate () { AddNumber(temp.name); });
		}

		m_QuestionText = transform.Find("Panel/QuestionText").GetComponent<Text>();
		m_AnswerText = transform.Find("Panel/AnswerText").GetComponent<Text>();

		transform.Find("Panel/BackgroundBack").GetComponent<Button>().onClick.AddListener(delegate () { 
			EnableDialog(false);
			if(m_DelegateLocked != null){
				m_DelegateLocked();
			}
		});
		transform.Find("Panel/Back").GetComponent<Button>().onClick.AddListener(delegate () { 
			EnableDialog(false);
			if(m_DelegateLocked != null){
				m_DelegateLocked();
			}
		});
	}

	void LateUpdate(){

		if(m_Opened){
			if(Input.GetKeyDown(KeyCode.Escape)){
				EnableDialog(false);
				if(m_DelegateLocked != null){
					m_DelegateLocked();
				}
			}
		}
	}

	public void InitLock(){
		
		// m_Answers is indexed by the same id, so it must run parallel to m_Questions.
		m_QuestionID = Random.Range(0,m_Questions.Length);
		m_QuestionText.text = m_Questions[m_QuestionID];
		m_CurrentAnswer = string.Empty;
		RedrawInput();
		EnableDialog(true);

	}

	public void EnableDialog(bool value){
		
		m_Opened = value;
		var temp = transform.Find("Panel").GetComponent<TweenAnchorPosition>();
		temp.from = value ? new Vector3(0,500,0) : Vector3.zero;
		temp.to = value ? Vector3.zero : new Vector3(0,500,0);

		// The panel is deactivated only after the closing slide ends, and the handler clears
		// itself so it runs once.
		temp.onFinished = delegate () { 
			if(!value){
				transform.Find("Panel").gameObject.SetActive(false);
			}
			temp.onFinished = null;
		};

		if(value){
			transform.Find("Panel").gameObject.SetActive(true);
		}

		temp.Reset();
		temp.enabled = true;


	}

	public void SetAccessGrantedDelegate(UnlockDelegate del){
		m_DelegateUnlock = del;
	}
	public void SetAccessDeniedDelegate(UnlockDelegate del){
		m_DelegateLocked = del;
	}

	public void AddNumber(string value){
		m_CurrentAnswer += value;
		RedrawInput();
		CheckAnswer();
	}

	void RedrawInput(){
		m_AnswerText.text = m_CurrentAnswer;

	}

	void CheckAnswer(){
		// Any two-digit input is judged: a single digit waits, and a wrong pair closes the dialog
		// rather than letting the user retry.
		if(m_CurrentAnswer.Length <2){
			return;
		}
		if(m_CurrentAnswer == m_Answers[m_QuestionID]){
			if(m_DelegateUnlock != null){
				m_DelegateUnlock();
			}
			EnableDialog(false);
		}else{
			if(m_DelegateLocked != null){
				m_DelegateLocked();
			}
			EnableDialog(false);
		}

	}

}
