using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

/// <summary>Запускает анимацию по нажатии. Не основано на ItemObject. В квеста нет определенной комнаты, поэтому внешняя зависимость</summary>
public class Victim : InteractObject<bool>
{
    [SerializeField] PlayableDirector dir;
    // может добавиться большее кол-во сцен, убегать разными дорогами. (Чтобы не писать много методов для каждой сцены).
    public int scene;

    public void SwitchScene()
    {
        SceneManager.LoadScene(scene);
    }
    
    public override bool OnInteract(Transform player)
    {
        // запуск анимации
        dir.Play();
        
        // Убираю подсказку, коллайдер и спрайт
        Destroy(Canvas);
        Destroy(gameObject.GetComponent<Collider2D>());
        GetComponent<SpriteRenderer>().enabled = false;

        return true;
    }
}
