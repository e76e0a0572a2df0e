/*
 * Sets up the PureMVC core. The base Facade runs the model, controller and view initializers when
 * it is constructed, and these overrides add the state-switch command and two proxies on top of
 * the base setup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
/// AppFacade类
/// Facade和IOC容器  在这个类里进行全局的初始化、控制、改变程序结构的操作
/// </summary>
public class AppFacade : Facade/*ReSharper disable once CheckNamespace*/
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public AppFacade()
    {

    }

    /// <summary>
    /// 注册相应的命令
    /// </summary>
    protected override void InitializeController()
    {
        base.InitializeController();
        // Runs after base.InitializeController, so the controller already exists when the command
        // registers.
        GameStateCommand.RegisterCommand();
    }
    /// <summary>
    /// 初始化相应的各种代理
    /// </summary>
    protected override void InitializeModel()
    {
        base.InitializeModel();
        RegisterProxy(new ProductChangedProxy());
        RegisterProxy(new AchievementProxy());
    }
    protected override void InitializeView()
    {
        base.InitializeView();
    }
}
