namespace ArtImageGenerator.Resources.Localization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizeResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizeResource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ArtImageGenerator.Resources.Localization.LocalizeResource", typeof(LocalizeResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentCulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Нет.
        /// </summary>
        internal static string AnswerNo {
            get {
                return ResourceManager.GetString("AnswerNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Да.
        /// </summary>
        internal static string AnswerYes {
            get {
                return ResourceManager.GetString("AnswerYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ai Art Generator.
        /// </summary>
        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на OK.
        /// </summary>
        internal static string ButtonOk {
            get {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Оформление подписки...
        /// </summary>
        internal static string BuyProcess {
            get {
                return ResourceManager.GetString("BuyProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Спасибо за покупку. Теперь вам не придется ждать, пока генератор создаст изображение. Также становятся доступны функции улучшения качества изображения..
        /// </summary>
        internal static string BuySuccessMessage {
            get {
                return ResourceManager.GetString("BuySuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Поздравляем!.
        /// </summary>
        internal static string BuySuccessTitle {
            get {
                return ResourceManager.GetString("BuySuccessTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Отмена.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Нравится приложение? Напишите разработчику на почту. Также буду признателен, если вы предложите свои идеи о том, что можно улучшить в приложении.
        /// </summary>
        internal static string ContactDeveloperText {
            get {
                return ResourceManager.GetString("ContactDeveloperText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ссылку.
        /// </summary>
        internal static string ContentGuidline {
            get {
                return ResourceManager.GetString("ContentGuidline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Затем.
        /// </summary>
        internal static string FreeThenText {
            get {
                return ResourceManager.GetString("FreeThenText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Попробуйте позже.
        /// </summary>
        internal static string GenerateErrorRequestMessage {
            get {
                return ResourceManager.GetString("GenerateErrorRequestMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось создать изображение.
        /// </summary>
        internal static string GenerateErrorRequestTitle {
            get {
                return ResourceManager.GetString("GenerateErrorRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Как работает 3 дня бесплатного периода.
        /// </summary>
        internal static string HowTrialWorks {
            get {
                return ResourceManager.GetString("HowTrialWorks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Изображение в процессе создания. По завершении вам придет уведомление.
        /// </summary>
        internal static string ImageInProcessMessage {
            get {
                return ResourceManager.GetString("ImageInProcessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на в месяц.
        /// </summary>
        internal static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ок.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Политика конфиденциальности.
        /// </summary>
        internal static string PrivacyPolicy {
            get {
                return ResourceManager.GetString("PrivacyPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ссылку.
        /// </summary>
        internal static string PrivacyPolicyLink {
            get {
                return ResourceManager.GetString("PrivacyPolicyLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Приложение позволит вам делать уникальный арт с помощью нейросети.
        /// </summary>
        internal static string RateAppText {
            get {
                return ResourceManager.GetString("RateAppText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Нравится приложение?.
        /// </summary>
        internal static string RateAppTitleDialog {
            get {
                return ResourceManager.GetString("RateAppTitleDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Убрать рекламу.
        /// </summary>
        internal static string RemoveAds {
            get {
                return ResourceManager.GetString("RemoveAds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Основное.
        /// </summary>
        internal static string SettingsGeneralText {
            get {
                return ResourceManager.GetString("SettingsGeneralText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Условия использования.
        /// </summary>
        internal static string SettingsTermsOfuse {
            get {
                return ResourceManager.GetString("SettingsTermsOfuse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Привет! Установи это приложение, возможно у тебя также получится. Ссылка на приложение.
        /// </summary>
        internal static string ShareAppText {
            get {
                return ResourceManager.GetString("ShareAppText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Подписка на месяц.
        /// </summary>
        internal static string SubscribePageButton {
            get {
                return ResourceManager.GetString("SubscribePageButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на После завершения навсегда останется доступным 15 бесплатных монет..
        /// </summary>
        internal static string SubscribePageCancel {
            get {
                return ResourceManager.GetString("SubscribePageCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Также будет отменена подписка на внешних ресурсах, таких как Google Play..
        /// </summary>
        internal static string SubscribePageCancelAndroid {
            get {
                return ResourceManager.GetString("SubscribePageCancelAndroid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Если вы не чувствуете себя художником. Пусть наша нейросеть создает арт за вас..
        /// </summary>
        internal static string SubscribePageMonth {
            get {
                return ResourceManager.GetString("SubscribePageMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Восстановить.
        /// </summary>
        internal static string SubscribePageRestore {
            get {
                return ResourceManager.GetString("SubscribePageRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выберите простор для вашей фантазии и рисуйте необыкновенные вещи..
        /// </summary>
        internal static string SubscribePageSubtitle {
            get {
                return ResourceManager.GetString("SubscribePageSubtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создай уникальный арт с помощью AI..
        /// </summary>
        internal static string SubscribePageTitle {
            get {
                return ResourceManager.GetString("SubscribePageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Подписка на неделю.
        /// </summary>
        internal static string SubscribePageWeek {
            get {
                return ResourceManager.GetString("SubscribePageWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Подписка на год.
        /// </summary>
        internal static string SubscribePageYear {
            get {
                return ResourceManager.GetString("SubscribePageYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалим рекламу.
        /// </summary>
        internal static string SubscritionFeatures1 {
            get {
                return ResourceManager.GetString("SubscritionFeatures1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создадим картинку без ожиданий.
        /// </summary>
        internal static string SubscritionFeatures2 {
            get {
                return ResourceManager.GetString("SubscritionFeatures2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Улучшим качество изображений.
        /// </summary>
        internal static string SubscritionFeatures3 {
            get {
                return ResourceManager.GetString("SubscritionFeatures3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Сохраним результаты навсегда.
        /// </summary>
        internal static string SubscritionFeatures4 {
            get {
                return ResourceManager.GetString("SubscritionFeatures4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Условия обслуживания.
        /// </summary>
        internal static string TermsOfuse {
            get {
                return ResourceManager.GetString("TermsOfuse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ссылку.
        /// </summary>
        internal static string TermsOfUseLink {
            get {
                return ResourceManager.GetString("TermsOfUseLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на 2 дня.
        /// </summary>
        internal static string Trial2Day {
            get {
                return ResourceManager.GetString("Trial2Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на 2 дня полного доступа, затем подписка с ежемесячным платежом.
        /// </summary>
        internal static string Trial2DayDescription {
            get {
                return ResourceManager.GetString("Trial2DayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на 3 дня.
        /// </summary>
        internal static string Trial3Day {
            get {
                return ResourceManager.GetString("Trial3Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на 3 дня полного доступа, затем подписка с ежемесячным платежом.
        /// </summary>
        internal static string Trial3DayDescription {
            get {
                return ResourceManager.GetString("Trial3DayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Пробный период завершен..
        /// </summary>
        internal static string TrialEndNotification {
            get {
                return ResourceManager.GetString("TrialEndNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Сегодня.
        /// </summary>
        internal static string TrialToday {
            get {
                return ResourceManager.GetString("TrialToday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Сегодня у вас есть полный бесплатный доступ, затем подписка с ежемесячным платежом.
        /// </summary>
        internal static string TrialTodayDescription {
            get {
                return ResourceManager.GetString("TrialTodayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на в неделю.
        /// </summary>
        internal static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Рисовать.
        /// </summary>
        internal static string WelcomePageButton1 {
            get {
                return ResourceManager.GetString("WelcomePageButton1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновить.
        /// </summary>
        internal static string WelcomePageButton2 {
            get {
                return ResourceManager.GetString("WelcomePageButton2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Поставить черновик.
        /// </summary>
        internal static string WelcomePageButton3 {
            get {
                return ResourceManager.GetString("WelcomePageButton3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Уточнить черновик.
        /// </summary>
        internal static string WelcomePageButton4 {
            get {
                return ResourceManager.GetString("WelcomePageButton4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Вы можете задать параметры создания изображения исходя из собственных требований..
        /// </summary>
        internal static string WelcomePageMessage1 {
            get {
                return ResourceManager.GetString("WelcomePageMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на .
        /// </summary>
        internal static string WelcomePageMessage2 {
            get {
                return ResourceManager.GetString("WelcomePageMessage2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Если вы задали очень странные параметры генерации, и хотите уточнить изображение, вы можете очистить поисковую строку, таким образом получения случайное изображение с учетом выбранных настроек. Простой совет: всегда начинайте с выбора версии, а после настройте остальные параметры..
        /// </summary>
        internal static string WelcomePageMessage3 {
            get {
                return ResourceManager.GetString("WelcomePageMessage3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Чтобы уточнить детали изображения, напишите в Поисковой строке важные слова, например красивая собака, леса, CGI, в сеттингах можно выбрать наиболее подходящий раздел, но первый вариант производит самые красивые изображения. В описании можно написать нежелательные вещи..
        /// </summary>
        internal static string WelcomePageMessage4 {
            get {
                return ResourceManager.GetString("WelcomePageMessage4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Введите слова описывающие картинку.
        /// </summary>
        internal static string WelcomePageTitle1 {
            get {
                return ResourceManager.GetString("WelcomePageTitle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Поиск неповторимого арта.
        /// </summary>
        internal static string WelcomePageTitle2 {
            get {
                return ResourceManager.GetString("WelcomePageTitle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Информация о поисковой строке.
        /// </summary>
        internal static string WelcomePageTitle3 {
            get {
                return ResourceManager.GetString("WelcomePageTitle3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Информация уточняющего поля.
        /// </summary>
        internal static string WelcomePageTitle4 {
            get {
                return ResourceManager.GetString("WelcomePageTitle4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на в год.
        /// </summary>
        internal static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Да.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
