/*
 * Starts the app by loading the user first. Once that command completes, it starts one scene load
 * for each configured setting and then completes with true.
 */
using System.Collections.Generic;

namespace Commands.custom
{
    public class InitAppCommand:AbstractCommand
    {
        private readonly LoadUserCommand.Factory _loadUserCommandFactory;
        private readonly LoadSceneCommand.Factory _loadSceneCommandFactory;
        
        private List<SceneLoadingSettings> _scenes;
        
        public InitAppCommand(List<SceneLoadingSettings> scenes, MacroCommandsFactory macroCommandsFactory,
            LoadUserCommand.Factory loadUserCommandFactory, LoadSceneCommand.Factory loadSceneCommandFactory)
        {
            _scenes = scenes;
            _loadUserCommandFactory = loadUserCommandFactory;
            _loadSceneCommandFactory = loadSceneCommandFactory;
        }

        public override void Execute()
        {
            var loadUserCommand = _loadUserCommandFactory.Create();
            // Scene loads begin only inside this handler, so they never start before the user
            // command finishes, whatever result that command reports.
            loadUserCommand.Completed += (completedCommand, result) => 
            {    
                foreach(var scene in _scenes)
                {
                    var loadScene = _loadSceneCommandFactory.Create(scene);
                    // Each scene load starts in list order and is not awaited, so OnCompleted
                    // below fires before those scenes have finished loading.
                    loadScene.Execute();
                }

                OnCompleted(true);
            };
            
            loadUserCommand.Execute();
        }

        /// <summary>
        /// Takes the scenes of the loader that runs the command.
        /// </summary>
        public class Factory : Zenject.PlaceholderFactory<List<SceneLoadingSettings>, InitAppCommand>
        {
        }
    }
}
