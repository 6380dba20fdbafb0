// VideoScriptが読み込む名前空間（型はない）
namespace Unity
{
}
