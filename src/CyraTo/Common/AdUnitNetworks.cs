using System;

namespace CyraTo.Common
{
/// <summary>
    /// Тип рекламного блока
    /// </summary>
    public enum AdUnitType
    {
        /// <summary>
        /// Мелкий [баннер]
        /// </summary>
        banner,

        /// <summary>
        /// Полноэкранного[межстраничный/переходной].
        /// </summary>
        interstitial,

        /// <summary>
        /// Поощрительный.
        /// </summary>
        reward,

        /// <summary>
        /// Нативный.
        /// </summary>
        native
    };

    /// <summary>
    /// Сеть рекламных блоков
    /// </summary>
    public enum AdUnitNetwork
    {
        /// <summary>
        /// Members take ordinals 0 to 6 in this order: admob 0, unity 3, vungle 6. Wherever a
        /// network is passed as a plain int, inserting or reordering members here changes which
        /// network that number means, so append new networks at the end.
        /// </summary>
        admob,
        yovoads,
        mobvista,
        unity,
        facebook,
        chartboost,
        vungle
    };

    /// <summary>
    /// Поставщик рекламных идентификаторов.
    /// </summary>
    public interface IAdUnitData 
    {
        /// <summary>
        /// Each ad unit getter returns an array, so one network can supply several identifiers for
        /// the same unit type. Nothing here guarantees a length, so callers must handle an empty
        /// array as well as a single entry.
        /// </summary>
        string[] GetAdmobBanner();
        string[] GetAdmobInterstitial();
        string[] GetAdmobReward();
        string[] GetAdmobNative();

        /// <summary>
        /// Facebook has only banner and interstitial getters, so rewarded and native identifiers
        /// come only from the AdMob getters. yovoads, mobvista and vungle have no getters at all,
        /// so this interface supplies no identifiers for them.
        /// </summary>
        string[] GetFacebookBanner();
        string[] GetFacebookInterstitial();

        /// <summary>
        /// Unity Ads and Chartboost are each configured by single strings rather than arrays, so
        /// they get one value per app, not one per ad unit. Chartboost needs two of these strings,
        /// an app id and a signature.
        /// </summary>
        string GetUnityAdsStore();

        string GetChartboostIdApp();
        string GetChartboostSignature();

        string GetStoreIdentifier();
    }

    /// <summary>
    /// Извещения от {AdUnit||AdUnitYAgregat|} рекламных блоков с Идентификаторами взаимодействия [AdControl[AdButton]] с пользователем.
    /// Рекомендуется, перед тем как использовать преобразуйте тип (объекта) в IAdUnitNotifier.
    /// </summary>
    public interface IAdUnitNotifier 
    {
        /// <summary>
        /// Все специфически для рекламного блока.
        /// Сообщает, что блок загружен и доступен.
        /// </summary>
        event EventHandler<EventParamsAd> AdLoaded;

        /// <summary>
        /// Все специфически для рекламного блока.
        /// Сообщает что блок не загружен и недоступен.
        /// </summary>
        event EventHandler<EventParamsAd> AdFailedToLoad;

        /// <summary>
        /// Все специфически для рекламного блока.
        /// Сообщает, какой блок что-то выводит.
        /// Специфически для межстраничных(Interstitial) - блокирующих.
        /// </summary>
        event EventHandler<EventParamsAd> AdShowing;

        /// <summary>
        /// Все специфически для рекламного блока.
        /// Сообщение об неудачном выводе блока.
        /// </summary>
        event EventHandler<EventParamsAd> AdShowError;

        /// <summary>
        /// Все специфически для рекламного блока.
        /// Сообщает, какой блок был удален с экрана.
        /// </summary>
        event EventHandler<EventParamsAd> AdClosed;


        /// <summary>
        /// Необработаный протокол.
        /// Перенаправляет в браузер.
        /// </summary>
        event EventHandler<EventParamsAd> AdLeavingApp;

        /// <summary>
        /// Начало просмотра защищенного спец протоколом.
        /// </summary>
        event EventHandler<EventParamsAd> AdStarted;

        /// <summary>
        /// Все специфически для рекламного блока.
        /// Сообщает о необходимости выдачи вознаграждения, какой блок прислал сообщение
        /// Специфические для AdMob @Admob_UserEarnedRewardHandler к мобильной сети агрегатора.
        /// Ожидается, что в этом обработчике выдадут награду, поскольку другие источники - ненадежные/запаздывающие/не будет.
        /// </summary>
        event EventHandler<EventParamsAd> AdRewarded;

        // Сообщает, какой блок(по индексу(_network) и индексу(_adUnitIndex)) был загружен и доступен.
        void OnAdLoaded(int _network, int _adUnitIndex);

        // Сообщает, какой блок(по индексу(_network) и индексу(_adUnitIndex)) не был загружен.
        void OnAdFailedToLoad(int _network, int _adUnitIndex);

        // Сообщает, какой блок(по индексу(_network) и индексу(_adUnitIndex)) что-то выводит.
        void OnAdShowing(int _network, int _adUnitIndex);

        // Сообщает, какой блок(по индексу(_network) и индексу(_adUnitIndex)) не удалось вывести.
        void OnAdShowError(int _network, int _adUnitIndex);

        // call from DalleNex inAndroid.App ( Successful view)
        // Сообщает какой блок(по индексу(_network) и индексу(_adUnitIndex)) был удален с экрана.
        void OnAdClosed(int _network, int _adUnitIndex);

        // call from DalleNex inAndroid.App ( Protocol is not processed => goto Browser)
        // Сообщает какой блок(по индексу(_network) и индексу(_adUnitIndex)) перенаправил в браузер.
        void OnAdLeavingApp(int _network, int _adUnitIndex);

        // call from DalleNex inAndroid.App ( Starting view [of this ad] some specifics: AdMob Video )
        // Сообщает какой блок(по индексу(_network) и индексу(_adUnitIndex)) был активирован.
        // Специфически для AdMob Video
        void OnAdStarted(int _network, int _adUnitIndex);

        // call from DalleNex inAndroid.App ( paid out or surely will pay [here])
        // Сообщает какой блок(по индексу(_network) и индексу(_adUnitIndex)) предлагает вознаграждение(может выплатить).
        // Специфически для AdMob Video
        void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob);

        // call from DalleNex inRunnable
        // Позволяет знать высоту банера/ов, если таковые используются, 
        // специфически для случая, когда рекламный контент может быть скрыт.
        void OnBannerHeight(int _height);
    }


    /// <summary>
    /// Запросы от {AdUnitYAgregat} к {AdUnitManager} по интерфейсу ISupport.
    /// </summary>
    public interface ISupport 
    {
        // call from DalleNex in from [Native] Context.
        // Отменяет всплывающие или модальные диалоги.
        event Action<string> DialogEscape; 

        //call from DalleNex in AlertDialog.Builder(new ContextThemeWrapper(Context, Android.Resource.Style.ThemeHoloLight))=>.setOnClickListener().
        //Возвращает от AppCompatActivityEx CallBack от Модального всплывающего диалога.
        // Специфически для целочисленного значения(массив кнопок), чтобы определить выбор пользователя.
        event Action<int, string> DialogClickBut; 

        // call from SupportPlugin( abstract ).
        // Сообщает о необходимости выхода [из приложения]. 
        // Специфически для целочисленного значения(массив запрашиваемых сообщений), чтобы определить каких.
        event Action<int> TryQuitApp;

        // call from DalleNex inAndroid.App (UI-Thread)
        // Отображает диалоговое окно [СообщениеТоста] (обычно: по завершении тайминга, исчезает, не взаимодействует с приложением).
        void ShowToast(int _showTime, string _message); 

        // call from DalleNex outAndroid.App (non-main-thread) => in AlertDialog.Builder(new ContextThemeWrapper(Context, Android.Resource.Style.ThemeHoloLight))=>.setOnClickListener()
        // Создает модальное всплывающее диалоговое окно. 
        // Возвращает выбор пользователя в агрегатор через динамический массив запросов(_callBackFunc[i], _nameFunc); 
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes);
        /// <summary>
        /// These overloads differ only in how many button captions they take: yes only; yes and no;
        /// or yes, no and a third. A button press comes back as an index through OnDialogClickBut,
        /// and a dismissal through OnDialogEscape. Both carry the same _callBackParams string that
        /// was given here.
        /// </summary>
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo);
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter);

        /// <summary>
        /// Завершает приложение с сохранением действий пользователя или без.
        /// </summary>
        void ShowAppTryExit(int _language);
        
        // Реализуйте событие из ShowPopups.
        void OnDialogEscape(string _callBackParams);

        // Реализуйте событие из ShowPopups.
        void OnDialogClickBut(int _butIndex, string _callBackParams);

        // Реализуйте событие из ShowAppTryExit.
        void OnAppTryExit(int _result);
    }
}
